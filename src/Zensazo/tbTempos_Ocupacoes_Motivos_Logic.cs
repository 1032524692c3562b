/*
 * Hands reads, inserts, updates and deletes of occupation reasons to the data layer over the
 * Zensazo connection. Only the read needs a SQL file path, which is built from a folder mapped in
 * the current web request.
 */
using System.Collections.Generic;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System.Web;

namespace Logic.Zensazo
{
    public class tbTempos_Ocupacoes_Motivos_Logic
    {
        /// <summary>
        /// HttpContext.Current must exist when the instance is created, because this initializer
        /// reads it.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        private tbTempos_Ocupacoes_Motivos_Dal tbTemposOcupacoesMotivosDal =
            new tbTempos_Ocupacoes_Motivos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo")
                .Valor);

        /// <summary>
        /// Reasons are filtered by the occupation code, using tbTempos_Ocupacoes_Motivos.sql.
        /// </summary>
        public List<tbTempos_Ocupacoes_Motivos_Model> DevolveRegistos(
            int inOcupacao)
        {
            var ficheiroSql = pastaFicheirosSql + "tbTempos_Ocupacoes_Motivos.sql";
            return tbTemposOcupacoesMotivosDal.DevolveRegistos(inOcupacao, ficheiroSql);
        }

        /// <summary>
        /// The int from the data layer is returned unchanged.
        /// </summary>
        public int AdicionaRegisto(tbTempos_Ocupacoes_Motivos_Model modelo, out string saiMensagem)
        {
            return tbTemposOcupacoesMotivosDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        public bool AlteraRegisto(tbTempos_Ocupacoes_Motivos_Model modelo, out string saiMensagem)
        {
            return tbTemposOcupacoesMotivosDal.AlteraRegisto(modelo, out saiMensagem);
        }

        /// <summary>
        /// Deletes by record code; the outcome and message come from the data layer.
        /// </summary>
        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            return tbTemposOcupacoesMotivosDal.ApagaRegisto(inCodigo, out saiMensagem);
        }
    }
}
