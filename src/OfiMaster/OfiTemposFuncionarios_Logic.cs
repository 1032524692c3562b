/*
 * Loads employee time records for a set of documents and a branch, with separate morning and
 * afternoon ranges given as strings. The instance DAL is built from the configured or supplied
 * connection. A ponto flag can send a single call to a second connection instead.
 */
using Dal.OfiMaster;
using Model.OfiMaster;
using System;
using System.Collections.Generic;
using System.Web;

namespace Logic.OfiMaster
{
    public class OfiTemposFuncionarios_Logic
    {
        private OfiTemposFuncionarios_Dal OfiTemposFuncionariosDal;
        readonly string pastaFicheirosSql = HttpContext.Current == null ? AppDomain.CurrentDomain.BaseDirectory + "Querys/OfiMaster/" : HttpContext.Current.Server.MapPath("~/Querys/OfiMaster/");
        string con = "";

        public OfiTemposFuncionarios_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            OfiTemposFuncionariosDal = new OfiTemposFuncionarios_Dal(con);
        }

        public OfiTemposFuncionarios_Logic(string con)
        {
            this.con = con;
            OfiTemposFuncionariosDal = new OfiTemposFuncionarios_Dal(con);
        }

        /// <summary>
        /// The date values stay as strings and are passed unparsed, so their format is whatever the
        /// DAL and OfiTemposFuncionarios.sql expect.
        /// </summary>
        public List<OfiTemposFuncionarios_Model> DevolveRegistos(List<string> documentos, int filial, string dataInicioManha, string dataFimManha, string dataInicioTarde, string dataFimTarde, bool ponto, int byCodigoFuncionario)
        {
            string caminhoFicheiroQuery = pastaFicheirosSql + "OfiTemposFuncionarios.sql";
            // When ponto is true, a separate DAL on the "Global_ConnectionGestocPonto" connection
            // is used for this call only; other calls on this instance keep the instance connection.
            OfiTemposFuncionarios_Dal dal = OfiTemposFuncionariosDal;
            // The setting is read again and a new DAL created on every call with ponto true;
            // nothing is cached.
            if (ponto)
                dal = new OfiTemposFuncionarios_Dal(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestocPonto").Valor);
            // The argument order differs from this method's: byCodigoFuncionario moves ahead of
            // the SQL file path, after the four date strings.
            return dal.DevolveRegistos(documentos, filial, dataInicioManha, dataFimManha, dataInicioTarde, dataFimTarde, byCodigoFuncionario, caminhoFicheiroQuery);
        }
    }
}
