/*
 * Lists shipping methods. When a weight and a single method code are given, it prices the shipment
 * from that method's weight bands and stores the price on the first row returned.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbExpedicoes_Logic
    {
        tbExpedicoes_Dal tbExpedicoesDal;
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath(@"~/Querys/Zensazo/");
        public tbExpedicoes_Logic()
        {
            tbExpedicoesDal = new tbExpedicoes_Dal(new Configuracoes_Logic().
                DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }
        public tbExpedicoes_Logic(string con)
        {
            tbExpedicoesDal = new tbExpedicoes_Dal(con);
        }

        /// <summary>
        /// peso is not sent to the DAL; it only drives the band lookup below.
        /// </summary>
        public List<tbExpedicoes_Model> DevolveRegistos(int byCodigo, decimal? peso, string teDescricao, int? pagina, int? numeroRegistos)
        {
            var pesquisa = this.pastaFicheirosSql + @"tbExpedicoes.sql";

            var reg = tbExpedicoesDal.DevolveRegistos(byCodigo, teDescricao, pagina, numeroRegistos, pesquisa);

            // A null peso makes peso > 0 false, so no price is set. A zero code or an empty result
            // also skips pricing.
            if (peso > 0 && byCodigo > 0 && reg != null && reg.Count > 0)
            {
                var tabelaLogic = new tbExpedicao_Tabela_Logic();
                var faixasPeso = tabelaLogic.DevolveRegistos(byCodigo);
                decimal result = 0;

                // Bands include both of their ends, and the last matching band wins. For example,
                // bands 0–5 and 5–10 both match a weight of 5, so the second band's price is used.
                // With no match, the price stays 0.
                foreach (var tabela in faixasPeso)
                {
                    if (peso >= tabela.nuPeso_Inferior && peso <= tabela.nuPeso_Superior)
                    {
                        result = tabela.moTabela;
                    }
                }
                // Only the first row gets nmValorPortes.
                reg[0].nmValorPortes = result;
            }

            return reg;
        }
    }
}
