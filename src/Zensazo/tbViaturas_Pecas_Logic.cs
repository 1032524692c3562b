/*
 * Reads, adds and deletes tbViaturas_Pecas records by matricula and inArtigo. Unlike the other
 * logic classes, it keeps only the connection string and creates a new tbViaturas_Pecas_Dal inside
 * each method, so no DAL object is reused between calls.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbViaturas_Pecas_Logic
    {
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        /// <summary>
        /// Readonly, so it is set once by a constructor and passed to every DAL this instance
        /// creates.
        /// </summary>
        private readonly string _con = "";

        public tbViaturas_Pecas_Logic()
        {
            // Reads the "Global_ConnectionZensazo" configuration record once per instance rather
            // than once per call.
            _con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
        }

        public tbViaturas_Pecas_Logic(string con)
        {
            _con = con;
        }

        public List<tbViaturas_Pecas_Model> DevolveRegistos(string teMatricula, int inArtigo)
        {
            var dal = new tbViaturas_Pecas_Dal(_con);
            return dal.DevolveRegistos(teMatricula, inArtigo);

        }
        /// <summary>
        /// Returns a single model for the matricula and inArtigo pair, while DevolveRegistos
        /// returns a list for the same arguments.
        /// </summary>
        public tbViaturas_Pecas_Model DevolveRegisto(string teMatricula, int inArtigo)
        {
            var dal = new tbViaturas_Pecas_Dal(_con);
            return dal.DevolveRegisto(teMatricula, inArtigo);
        }

        /// <summary>
        /// Returns success as a bool, and the new record's id through saiId, both as the DAL
        /// supplies them.
        /// </summary>
        public bool AdicionaRegisto(tbViaturas_Pecas_Model modelo, out string saiMensagem, out int saiId)
        {
            var dal = new tbViaturas_Pecas_Dal(_con);
            return dal.AdicionaRegisto(modelo, out saiMensagem, out saiId);
        }

        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            var dal = new tbViaturas_Pecas_Dal(_con);
            return dal.ApagaRegisto(inCodigo, out saiMensagem);
        }
    }
}
