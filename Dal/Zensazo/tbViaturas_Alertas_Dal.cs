/*
 * Reads, adds and closes vehicle alerts. Every read goes through the private Devolve, which always
 * sends the same seven parameters to the SQL file and fills the ones a caller does not filter on
 * with empty text or null. Inserts build their column list from the model's properties.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbViaturas_Alertas_Dal
    {
        private readonly string con;

        /// <summary>
        /// All model properties except inCodigo, used as both column and parameter names in
        /// AdicionaLinhaV2.
        /// </summary>
        private static readonly string[] Colunas = typeof(tbViaturas_Alertas_Model).GetProperties().Select(p => p.Name).Where(n => n != "inCodigo").ToArray();

        public tbViaturas_Alertas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Empty texts and null values filter nothing.
        /// </summary>
        public List<tbViaturas_Alertas_Model> DevolveRegistos(string teMatricula, string teNatureza, int? inCliente, bool? loActivo, string ficheiroSql)
        {
            return Devolve(teMatricula, teNatureza, inCliente, loActivo, "", null, "", ficheiroSql);
        }

        public List<tbViaturas_Alertas_Model> DevolveRegistosTipoNrDoc(string tipoDoc, int? nrDoc, bool? loActivo, string ficheiroSql)
        {
            // Only document type, document number and the active flag filter here; plate, nature,
            // client and the id list go as empty or null.
            return Devolve("", "", null, loActivo, tipoDoc, nrDoc, "", ficheiroSql);
        }

        /// <summary>
        /// The alerts with the given codes; none for an empty list.
        /// </summary>
        public List<tbViaturas_Alertas_Model> DevolveRegistosListaIds(List<int> listaIds, string ficheiroSql)
        {
            // Returning early skips the query, and a null list is treated like an empty one.
            if (listaIds == null || !listaIds.Any())
                return new List<tbViaturas_Alertas_Model>();
            // The codes travel as a single comma-joined text: for example, 3, 7 and 12 become
            // "3,7,12". The other filters are left empty.
            return Devolve("", "", null, null, "", null, string.Join(",", listaIds), ficheiroSql);
        }

        private List<tbViaturas_Alertas_Model> Devolve(string teMatricula, string teNatureza, int? inCliente, bool? loActivo, string teDocTipo, int? inDocNumero, string listaIds, string ficheiroSql)
        {
            // Null texts become empty strings, while the nullable numbers and the flag stay null.
            return BaseDados.DevolveLista<tbViaturas_Alertas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("teMatricula", teMatricula ?? ""), ("teNatureza", teNatureza ?? ""), ("inCliente", inCliente), ("loActivo", loActivo),
                    ("teDocTipo", teDocTipo ?? ""), ("inDocNumero", inDocNumero), ("listaIds", listaIds)));
        }

        public bool AdicionaLinha(tbViaturas_Alertas_Model modelo, out string saiMensagem)
        {
            // Runs the same insert as AdicionaLinhaV2 and discards the new code.
            return AdicionaLinhaV2(modelo, out _, out saiMensagem);
        }

        public bool AdicionaLinhaV2(tbViaturas_Alertas_Model modelo, out int saiId, out string saiMensagem)
        {
            return BaseDados.EscreveNovo(con, "INSERT INTO tbViaturas_Alertas (" + string.Join(", ", Colunas) + ") VALUES (@" + string.Join(", @", Colunas) + ")",
                BaseDados.Parametros(modelo), out saiId, out saiMensagem);
        }

        /// <summary>
        /// The alert stops being active.
        /// </summary>
        public bool ColocaComoTratado(int inCodigo, out string saiMensagem)
        {
            // The two flags change in the same statement, so this method never sets one without
            // the other.
            return BaseDados.Escreve(con, "UPDATE tbViaturas_Alertas SET loTratado = 1, loActivo = 0 WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", inCodigo)),
                out saiMensagem, "Alerta inexistente: " + inCodigo);
        }
    }
}
