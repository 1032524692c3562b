/*
 * Looks up service header records by document type, number and service, using
 * tbCabecalhos_Servicos.sql through tbCabecalhos_Servicos_Dal.
 */
using System.Collections.Generic;
using Model.Zensazo;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;

namespace Logic.Zensazo
{
    public class tbCabecalhos_Servicos_Logic
    {
        /// <summary>
        /// There is no constructor, so this field initializer is the only source of the connection.
        /// It is read from Global_ConnectionZensazo on each instantiation, together with the
        /// HttpContext-based folder below.
        /// </summary>
        Dal.Zensazo.tbCabecalhos_Servicos_Dal tbCabecalhos_ServicosDal = new Dal.Zensazo.tbCabecalhos_Servicos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        public List<tbCabecalhos_Servicos_Model> DevolveRegistos(string teDocumento_Tipo, int inDocumento_Numero, int inServico)
        {
            string sIniFile = pastaFicheirosSql + "tbCabecalhos_Servicos.sql";
            return tbCabecalhos_ServicosDal.DevolveRegistos(teDocumento_Tipo, inDocumento_Numero, inServico, sIniFile);
        }
    }

}
