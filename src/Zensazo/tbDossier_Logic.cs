/*
 * Lists dossiers through tbDossier_Dal using the tbDossier.sql query file, and creates new ones
 * through the DAL's AdicionaRegisto.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbDossier_Logic
    {
        /// <summary>
        /// Both fields are set at construction, from the connection setting and from the current
        /// request's mapped path.
        /// </summary>
        tbDossier_Dal tbDossierDal = new tbDossier_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath(@"~/Querys/Zensazo/");

        public List<tbDossier_Model> DevolveRegistos(int inCodigo, string teDocumento_Tipo, int inDocumento_Numero, string teMatricula)
        {
            var pesquisa = pastaFicheirosSql + @"tbDossier.sql";
            return tbDossierDal.DevolveRegistos(inCodigo, teDocumento_Tipo, inDocumento_Numero, teMatricula, pesquisa);
        }

        /// <summary>
        /// Returns the DAL's integer result, with its message in saiMensagem.
        /// </summary>
        public int NovoDossier(tbDossier_Model modelo, out string saiMensagem)
        {
           return tbDossierDal.AdicionaRegisto(modelo, out saiMensagem);
        }
    }
}
