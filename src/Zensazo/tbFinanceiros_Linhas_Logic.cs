/*
 * Reads and adds financial document lines through tbFinanceiros_Linhas_Dal, and returns the
 * highest stored code from the DAL. When there is no HTTP request, the query folder comes from the
 * application base directory, so the class can also be used outside a web request.
 */
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System.Collections.Generic;
using System.Web;
using tbFinanceirosLinhasDal = Dal.Zensazo.tbFinanceiros_Linhas_Dal;

namespace Logic.Zensazo
{
    public class tbFinanceiros_Linhas_Logic
    {
        tbFinanceirosLinhasDal tbFinanceirosLinhasDal;
        readonly string pastaFicheirosSql = HttpContext.Current == null ? System.AppDomain.CurrentDomain.BaseDirectory + "Querys/Zensazo/" : HttpContext.Current.Server.MapPath(@"~/Querys/Zensazo/");
        /// <summary>
        /// Set by both constructors to the connection the DAL was built with.
        /// </summary>
        string con = "";
        public tbFinanceiros_Linhas_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbFinanceirosLinhasDal = new tbFinanceirosLinhasDal(con);
        }

        public tbFinanceiros_Linhas_Logic(string con)
        {
            this.con = con;
            tbFinanceirosLinhasDal = new tbFinanceirosLinhasDal(con);
        }

        /// <summary>
        /// Selects lines by code, line number, header type and header number, using
        /// tbFinanceiros_Linhas.sql.
        /// </summary>
        public List<tbFinanceiros_Linhas_Model> DevolveRegistos(int inCodigo, int inLinha, string teCabecalho_Tipo, int inCabecalho_Numero)
        {
            var pesquisa = pastaFicheirosSql + @"tbFinanceiros_Linhas.sql";
            return tbFinanceirosLinhasDal.DevolveRegistos(inCodigo, inLinha, teCabecalho_Tipo, inCabecalho_Numero, pesquisa);
        }

        /// <summary>
        /// Returns the DAL's result, with its message in saiMensagem.
        /// </summary>
        public bool AdicionaRegisto(tbFinanceiros_Linhas_Model modelo, out string saiMensagem)
        {
            return tbFinanceirosLinhasDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        public int GetMaxInCodigo()
        {
            return tbFinanceirosLinhasDal.GetMaxInCodigo();
        }
    }
}
