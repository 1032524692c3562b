/*
 * Gets progress timing records for one document and one employee from OfiTemposProgresso_Dal,
 * adding the path to OfiTemposProgresso.sql. The DAL is created once, on the
 * "Global_ConnectionGestoc" connection or on a caller-supplied string.
 */
using Dal.OfiMaster;
using Model.OfiMaster;
using System;
using System.Collections.Generic;
using System.Web;

namespace Logic.OfiMaster
{
    public class OfiTemposProgresso_Logic
    {
        private OfiTemposProgresso_Dal OfiTemposProgressoDal;
        readonly string pastaFicheirosSql = HttpContext.Current == null ? AppDomain.CurrentDomain.BaseDirectory + "Querys/OfiMaster/" : HttpContext.Current.Server.MapPath("~/Querys/OfiMaster/");
        string con = "";

        public OfiTemposProgresso_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            OfiTemposProgressoDal = new OfiTemposProgresso_Dal(con);
        }

        public OfiTemposProgresso_Logic(string con)
        {
            this.con = con;
            OfiTemposProgressoDal = new OfiTemposProgresso_Dal(con);
        }

        /// <summary>
        /// The document is identified by branch, number and type together; all four values go to
        /// the DAL unchanged, in the same order.
        /// </summary>
        public List<OfiTemposProgresso_Model> DevolveRegistos(int filial, int numeroDocumento, string tipoDocumento, int funcionario)
        {
            string caminhoFicheiroQuery = pastaFicheirosSql + "OfiTemposProgresso.sql";
            return OfiTemposProgressoDal.DevolveRegistos(filial, numeroDocumento, tipoDocumento, funcionario, caminhoFicheiroQuery);
        }
    }
}
