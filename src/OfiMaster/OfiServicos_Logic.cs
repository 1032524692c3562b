/*
 * Returns service records for a list of documents and a branch by handing them to OfiServicos_Dal
 * along with the path to OfiServicos.sql. The DAL's connection comes from the
 * "Global_ConnectionGestoc" setting unless a connection string is passed to the constructor.
 */
using Dal.OfiMaster;
using Model.OfiMaster;
using System;
using System.Collections.Generic;
using System.Web;

namespace Logic.OfiMaster
{
    public class OfiServicos_Logic
    {
        private OfiServicos_Dal OfiServicosDal;
        readonly string pastaFicheirosSql = HttpContext.Current == null ? AppDomain.CurrentDomain.BaseDirectory + "Querys/OfiMaster/" : HttpContext.Current.Server.MapPath("~/Querys/OfiMaster/");
        string con = "";

        public OfiServicos_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            OfiServicosDal = new OfiServicos_Dal(con);
        }

        public OfiServicos_Logic(string con)
        {
            this.con = con;
            OfiServicosDal = new OfiServicos_Dal(con);
        }

        /// <summary>
        /// Arguments pass through unchanged; the only thing added is the SQL file path.
        /// </summary>
        public List<OfiServicos_Model> DevolveRegistos(List<string> documentos, int filial)
        {
            string caminhoFicheiroQuery = pastaFicheirosSql + "OfiServicos.sql";
            return OfiServicosDal.DevolveRegistos(documentos, filial, caminhoFicheiroQuery);
        }
    }
}
