/*
 * Reads and changes checklist header records through tbCabecalhos_checklist_Dal. The listing adds
 * the path of tbCabecalhos_checklist.sql. The add, update and delete methods pass only the model
 * and return the Dal's flag and message.
 */
using System.Collections.Generic;
using Dal.Zensazo;
using Model.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;

namespace Logic.Zensazo
{
    public class tbCabecalhos_checklist_Logic
    {
        /// <summary>
        /// This is created in a field initializer from the Global_ConnectionZensazo setting. The
        /// class has no constructor taking a connection string, so callers cannot choose another
        /// database.
        /// </summary>
        tbCabecalhos_checklist_Dal tbCabecalhos_checklistDal = new tbCabecalhos_checklist_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        public List<tbCabecalhos_checklist_Model> DevolveRegistos(string teDocumento_tipo, int inDocumento_Numero, int inParteViatura)
        {
            string sIniFile = pastaFicheirosSql + "tbCabecalhos_checklist.sql";
            return tbCabecalhos_checklistDal.DevolveRegistos(teDocumento_tipo, inDocumento_Numero, inParteViatura, sIniFile);
        }
        public bool AdicionaRegisto(tbCabecalhos_checklist_Model modelo, out string saiMensagem)
        {
            return tbCabecalhos_checklistDal.AdicionaRegisto(modelo, out saiMensagem);
            
        }
        /// <summary>
        /// AtualizaParteViaturaInfo and ApagaParteViatura both take a full model rather than keys,
        /// so the Dal reads whatever fields it needs from it.
        /// </summary>
        public bool AtualizaParteViaturaInfo(tbCabecalhos_checklist_Model modelo, out string saiMensagem)
        {
            return tbCabecalhos_checklistDal.AtualizaParteViaturaInfo(modelo, out saiMensagem);
        }

        public bool ApagaParteViatura(tbCabecalhos_checklist_Model modelo, out string saiMensagem)
        {
            return tbCabecalhos_checklistDal.ApagaParteViatura(modelo, out saiMensagem);
        }

    }

}
