/*
 * Lists, inserts and updates Web_Viaturas_Model records through Web_Viatura_Dal. DevolveRegistos
 * takes paging, byOperador, teMatricula and a date range as filters, and reports the total match
 * count through an out parameter. DevolveRegistosEmTransito runs the same tbWeb_Viaturas.sql file
 * with only a filial. DevolveRegistosEmTransitobyRota uses tbWeb_ViaturasByRota.sql with a filial
 * and inRota. All of the SQL files are read from ~/Querys/RotaMais/.
 */
using Dal.GestocOnline.Data;
using Dal.RotaMais;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.PelneRex;
using Model.RotaMais;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Hosting;

namespace Logic.PelneRex
{
    public class Web_Viatura_Logic
    {
        private Web_Viatura_Dal tbViaturaDal;

        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/RotaMais/");
        string con = "";
        public Web_Viatura_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbViaturaDal = new Web_Viatura_Dal(con);
        }
        public Web_Viatura_Logic(string con)
        {
            this.con = con;
            tbViaturaDal = new Web_Viatura_Dal(con);
        }

        /// <summary>
        /// pagina and nRegistos are nullable and forwarded as they are. totalRegistos is set by the
        /// Dal and is not worked out here from the returned list.
        /// </summary>
        public List<Web_Viaturas_Model> DevolveRegistos(int? pagina, int? nRegistos, int inRegisto, short byFilial, int byOperador, string teMatricula, DateTime dataIni, DateTime dataFim, out int totalRegistos)
        {
            string fileNameSql = pastaFicheirosSql + "tbWeb_Viaturas.sql";
            List<Web_Viaturas_Model> listaWeb_Viaturas_Model = tbViaturaDal.DevolveRegistos(pagina, nRegistos, inRegisto, byFilial, byOperador, teMatricula, dataIni, dataFim, out totalRegistos, fileNameSql);
            return listaWeb_Viaturas_Model;
        }

        public List<Web_Viaturas_Model> DevolveRegistosEmTransito(int filial)
        {
            // Shares its SQL file with DevolveRegistos, so any change to tbWeb_Viaturas.sql
            // affects both methods.
            string fileNameSql = pastaFicheirosSql + "tbWeb_Viaturas.sql";
            List<Web_Viaturas_Model> listaWeb_Viaturas_Model = tbViaturaDal.DevolveRegistosEmTransito(filial, fileNameSql);
            return listaWeb_Viaturas_Model;
        }

        public int AdicionaRegisto(Web_Viaturas_Model model, out string saiM)
        {
            return tbViaturaDal.AdicionaRegisto(model, out saiM);
        }

        /// <summary>
        /// Returns the Dal's success flag and message unchanged.
        /// </summary>
        public bool AlteraRegisto(Web_Viaturas_Model model, out string saiM)
        {
            return tbViaturaDal.AlteraRegisto(model, out saiM);
        }

        public List<Web_Viaturas_Model> DevolveRegistosEmTransitobyRota(int filial, int inRota)
        {
            string fileNameSql = pastaFicheirosSql + "tbWeb_ViaturasByRota.sql";
            List<Web_Viaturas_Model> listaWeb_Viaturas_Model = tbViaturaDal.DevolveRegistosEmTransitobyRota(filial, inRota, fileNameSql);
            return listaWeb_Viaturas_Model;
        }
    }
}
