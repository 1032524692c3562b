/*
 * Lists, adds and deletes dossier content rows through tbDossier_Conteudo_Dal. A delete first
 * looks up the code with DevolveRegistos and calls the DAL only when that lookup returns at least
 * one row.
 */
using Dal.Zensazo;
using System.Collections.Generic;
using Model.Zensazo;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using System.Linq;

namespace Logic.Zensazo
{
    public class tbDossier_Conteudo_Logic
    {
        /// <summary>
        /// Both field initializers read the connection setting and map the query folder, so every
        /// instance needs a current HTTP request.
        /// </summary>
        tbDossier_Conteudo_Dal tbDossier_ConteudoDal = new tbDossier_Conteudo_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);

        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath(@"~/Querys/Zensazo/");

        public List<tbDossier_Conteudo_Model> DevolveRegistos(int inCodigo, int inDossier, int inParte, string teOrigem)
        {
            var pesquisa = pastaFicheirosSql + @"tbDossier_Conteudo.sql";
            return tbDossier_ConteudoDal.DevolveRegistos(inCodigo, inDossier, inParte, teOrigem, pesquisa);
        }

        public int NovoDossier_Conteudo(tbDossier_Conteudo_Model modelo, out string saiMensagem)
        {
            return tbDossier_ConteudoDal.NovoDossier_Conteudo(modelo, out saiMensagem);
        }

        /// <summary>
        /// The message starts as "0" and the DAL can overwrite it through ref. When no row matches,
        /// false is returned with the not-found text.
        /// </summary>
        public bool ApagaDossier_Conteudo(int inCodigo, out string saiMensagem)
        {
            saiMensagem = "0";
            // Zeros and an empty origin are passed so that the lookup is keyed on inCodigo.
            var validaCodigo = DevolveRegistos(inCodigo, 0, 0, string.Empty);
            if (validaCodigo.Any())
            {
                return tbDossier_ConteudoDal.Apaga_Dossier_Conteudo(inCodigo, ref saiMensagem);
            }

            saiMensagem = "Não existem registos com este código.";
            return false;
        }
    }
}
