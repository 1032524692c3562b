/*
 * Reads and updates records through tbConDocumentos_Dal, passing the path of the query file for
 * reads.
 */
using System.Collections.Generic;
using Dal.Gestoc;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbConDocumentos_Logic
    {
        private tbConDocumentos_Dal tbConDocumentosDal;
        /// <summary>
        /// There is no fallback when HttpContext.Current is null: building an instance outside a
        /// web request throws a NullReferenceException.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        private string con = "";

        /// <summary>
        /// Takes the connection string from the Global_ConnectionGestoc configuration entry.
        /// </summary>
        public tbConDocumentos_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbConDocumentosDal = new tbConDocumentos_Dal(con);
        }

        public tbConDocumentos_Logic(string con)
        {
            this.con = con;
            tbConDocumentosDal = new tbConDocumentos_Dal(con);
        }

        /// <summary>
        /// Appends tbConDocumentos.sql to the folder and forwards both filters with that path.
        /// </summary>
        public List<tbConDocumentos_Model> DevolveRegistos(string teCodigo, int byNumero)
        {
            var ficheiroSql = pastaFicheirosSql + "tbConDocumentos.sql";
            return tbConDocumentosDal.DevolveRegistos(teCodigo, byNumero, ficheiroSql);
        }

        public bool AtualizaRegisto(tbConDocumentos_Model modelo, out string saiMensagem)
        {
            return tbConDocumentosDal.AtualizaRegisto(modelo, out saiMensagem);
        }
    }
}
