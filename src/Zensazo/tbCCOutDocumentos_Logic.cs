/*
 * Wraps tbCCOutDocumentos_Dal: it lists records by code and description using
 * tbCCOutDocumentos.sql, and it forwards updates.
 */
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System.Collections.Generic;

namespace Logic.Zensazo
{
    public class tbCCOutDocumentos_Logic
    {
        private Dal.Zensazo.tbCCOutDocumentos_Dal tbCCOutDocumentosDal;
        /// <summary>
        /// This needs HttpContext.Current while the object is built, so construction outside a web
        /// request throws.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        private string con = "";

        public tbCCOutDocumentos_Logic()
        {
            // The setting is read on each construction. The same value is kept in con and given to
            // the Dal.
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbCCOutDocumentosDal = new Dal.Zensazo.tbCCOutDocumentos_Dal(con);
        }

        public tbCCOutDocumentos_Logic(string con)
        {
            this.con = con;
            tbCCOutDocumentosDal = new Dal.Zensazo.tbCCOutDocumentos_Dal(con);
        }

        public List<tbCCOutDocumentos_Model> DevolveRegistos(string teCodigo, string teDescricao)
        {
            //O código só pode ser referente a uma listagem ou consulta neste caso
            string sIniFile = pastaFicheirosSql + "tbCCOutDocumentos.sql";
            return tbCCOutDocumentosDal.DevolveRegistos(teCodigo, teDescricao, sIniFile);
        }

        /// <summary>
        /// The model and the out message go to the Dal unchanged, and no SQL file is involved.
        /// </summary>
        public bool AlteraRegisto(tbCCOutDocumentos_Model model,out string saiMensagem)
        {
            return tbCCOutDocumentosDal.AlteraRegisto(model, out saiMensagem);
        }
    }
}
