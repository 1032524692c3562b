/*
 * Data access for the vehicles table, keyed by plate: paged searches from an SQL file, plate
 * lookups and autocomplete lists, and insert, update, deactivate and delete. Both paged reads
 * count all matches with one query and then fetch the page with a second query that shares the
 * filter and parameters. Inserts and full updates take their columns from every model property,
 * while UpdateViatura_Zensazo writes only the fixed ColunasViatura list. Every update and delete
 * matches on teMatricula.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbViaturas_Dal
    {
        private readonly string con;

        /// <summary>
        /// Unlike the other tables' column lists, this one keeps teMatricula. The insert needs it,
        /// and UpdateViatura filters it out because it is the key in the WHERE.
        /// </summary>
        private static readonly string[] Colunas = typeof(tbViaturas_Model).GetProperties().Select(p => p.Name).ToArray();

        /// <summary>
        /// Columns of the vehicle itself, without its owner's name, address and contacts.
        /// </summary>
        private static readonly string[] ColunasViatura = { "inMarca", "teMarca", "inModelo", "teModelo", "teChassi", "teCilindrada", "teCombustivel", "teTipo", "teCor",
            "dhData_Matricula", "dhData_Livrete", "teLivrete", "inProprietario", "teComplementar_1", "teComplementar_2", "teComplementar_3", "teComplementar_4",
            "teComplementar_6", "teComplementar_7", "teComplementar_8" };

        public tbViaturas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Empty texts filter nothing; a null mostraInativos also brings inactive vehicles.
        /// </summary>
        public List<tbViaturas_Model> DevolveRegistos(string matricula, string teMarca, string teModelo, string pesquisaGenerica, int? pagina, int? numeroRegistos, bool? mostraInativos, string ficheiroSql, out int totalRegistos)
        {
            // Passes owner 0 and forwards the paging values as given.
            return Devolve(matricula, teMarca, teModelo, pesquisaGenerica, mostraInativos, 0, pagina, numeroRegistos, ficheiroSql, out totalRegistos);
        }

        public List<tbViaturas_Model> DevolveRegistosByProprietario(int inProprietario, string ficheiroSql)
        {
            // An owner's vehicles include inactive ones and come back unpaged. The total count is
            // still run and then discarded.
            return Devolve("", "", "", "", true, inProprietario, null, null, ficheiroSql, out _);
        }

        private List<tbViaturas_Model> Devolve(string matricula, string teMarca, string teModelo, string pesquisaGenerica, bool? mostraInativos, int inProprietario, int? pagina, int? numeroRegistos, string ficheiroSql, out int totalRegistos)
        {
            string sql = BaseDados.LeSql(ficheiroSql);
            var parametros = BaseDados.Parametros(("teMatricula", matricula ?? ""), ("teMarca", teMarca ?? ""), ("teModelo", teModelo ?? ""),
                ("pesquisaGenerica", pesquisaGenerica ?? ""), ("mostraInativos", mostraInativos), ("inProprietario", inProprietario));
            // The SQL file runs as a derived table named registos, so the count covers every
            // match, not just the page. The count gets its own copy of the parameters with
            // Paginacao(null, null), which leaves parametros free for the paged list.
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            // Runs the same SQL text and filters, now with the requested page.
            return BaseDados.DevolveLista<tbViaturas_Model>(con, sql, parametros.Paginacao(pagina, numeroRegistos));
        }

        public bool VerificaExisteRegisto(string matricula)
        {
            // True when at least one row has this plate. A null plate goes to the query unchanged.
            return Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbViaturas WHERE teMatricula = @teMatricula", BaseDados.Parametros(("teMatricula", matricula)))) > 0;
        }

        /// <summary>
        /// Null when the plate is unknown.
        /// </summary>
        public MatriculaMarcaModeloModel DevolveViaturaMatricula(string matricula)
        {
            // If the plate appears more than once, FirstOrDefault takes the first row.
            return BaseDados.DevolveLista<MatriculaMarcaModeloModel>(con, "SELECT teMatricula, teMarca, teModelo FROM tbViaturas WHERE teMatricula = @teMatricula",
                BaseDados.Parametros(("teMatricula", matricula))).FirstOrDefault();
        }

        /// <summary>
        /// Up to 10 active plates starting with the text.
        /// </summary>
        public List<string> DevolveViaturasAutocomplete(string matricula)
        {
            // Prefix match on active vehicles only. A null text becomes empty, which matches every
            // active plate, so the first 10 in plate order come back.
            return BaseDados.DevolveLista<MatriculaMarcaModeloModel>(con, "SELECT teMatricula FROM tbViaturas WHERE loInativo = 0 AND teMatricula LIKE CONCAT(@teMatricula, '%') ORDER BY teMatricula LIMIT 10",
                BaseDados.Parametros(("teMatricula", matricula ?? ""))).Select(v => v.teMatricula).ToList();
        }

        /// <summary>
        /// Up to 10 active vehicles whose plate holds the text, as "plate - brand model".
        /// </summary>
        public List<string> Viaturas_AutoCompleteMatricula(string matricula)
        {
            // Unlike the list above, the text may appear anywhere in the plate. Trim drops the
            // trailing space when the model is empty: plate P, brand B and no model give "P - B "
            // and then "P - B". A null brand or model joins as empty text.
            return BaseDados.DevolveLista<MatriculaMarcaModeloModel>(con, "SELECT teMatricula, teMarca, teModelo FROM tbViaturas WHERE loInativo = 0 AND teMatricula LIKE CONCAT('%', @teMatricula, '%') ORDER BY teMatricula LIMIT 10",
                BaseDados.Parametros(("teMatricula", matricula ?? ""))).Select(v => (v.teMatricula + " - " + v.teMarca + " " + v.teModelo).Trim()).ToList();
        }

        /// <summary>
        /// Null when the plate is unknown.
        /// </summary>
        public DadosProprietarioViaturaModel DevolveDadosProprietarioByMatricula(string matricula)
        {
            // Reads the owner's name, address and contacts stored on the vehicle row itself.
            return BaseDados.DevolveLista<DadosProprietarioViaturaModel>(con, "SELECT teMatricula, inProprietario, teNome, teMorada, inLocalidade, inCodigo_Postal, teContribuinte, teMail, teTelefone, teSMS, teContacto " +
                "FROM tbViaturas WHERE teMatricula = @teMatricula", BaseDados.Parametros(("teMatricula", matricula))).FirstOrDefault();
        }

        public bool NovaViatura(tbViaturas_Model viatura, out string saiMensagem)
        {
            // Every model property becomes a column, the plate included.
            return BaseDados.Escreve(con, "INSERT INTO tbViaturas (" + string.Join(", ", Colunas) + ") VALUES (@" + string.Join(", @", Colunas) + ")", BaseDados.Parametros(viatura), out saiMensagem);
        }

        public bool UpdateViatura(tbViaturas_Model viatura, out string saiMensagem)
        {
            // The plate is the row key, so it is left out of SET, and a plate cannot be changed
            // through this method.
            return Altera(Colunas.Where(c => c != "teMatricula"), viatura, out saiMensagem);
        }

        /// <summary>
        /// Changes only the vehicle's own data and owner code, keeping the owner's name, address and contacts.
        /// </summary>
        public bool UpdateViatura_Zensazo(tbViaturas_Model viatura, out string saiMensagem)
        {
            return Altera(ColunasViatura, viatura, out saiMensagem);
        }

        private bool Altera(IEnumerable<string> colunas, tbViaturas_Model viatura, out string saiMensagem)
        {
            // Builds SET from the given columns: for example, teCor and teTipo give SET teCor =
            // @teCor, teTipo = @teTipo. Each name must also be a model property so that Parametros
            // supplies its value.
            return BaseDados.Escreve(con, "UPDATE tbViaturas SET " + string.Join(", ", colunas.Select(c => c + " = @" + c)) + " WHERE teMatricula = @teMatricula",
                BaseDados.Parametros(viatura), out saiMensagem, "Viatura inexistente: " + viatura.teMatricula);
        }

        /// <summary>
        /// True with a message when the plate is already recorded.
        /// </summary>
        public bool ExisteViatura(string matricula, out string saiMensagem)
        {
            bool existe = VerificaExisteRegisto(matricula);
            // The message is filled only when the plate exists and is empty otherwise.
            saiMensagem = existe ? "A viatura " + matricula + " já existe." : "";
            return existe;
        }

        public bool Inativa_Viatura(string matricula, out string saiMensagem)
        {
            // Marks the row inactive without deleting it, which drops it from both autocomplete
            // lists, since they keep only loInativo = 0.
            return BaseDados.Escreve(con, "UPDATE tbViaturas SET loInativo = 1 WHERE teMatricula = @teMatricula", BaseDados.Parametros(("teMatricula", matricula)),
                out saiMensagem, "Viatura inexistente: " + matricula);
        }

        public bool ApagaViatura(string matricula, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbViaturas WHERE teMatricula = @teMatricula", BaseDados.Parametros(("teMatricula", matricula)),
                out saiMensagem, "Viatura inexistente: " + matricula);
        }

        /// <summary>
        /// Plates holding the text (empty for all), with brand and model; totalRegistos counts every match.
        /// </summary>
        public List<MatriculaMarcaModeloModel> DevolveViaturasSimplificado(string matricula, int? pagina, int? nRegistos, out int totalRegistos)
        {
            // One filter text feeds both queries, so the count and the page agree. An empty plate
            // matches every row, inactive ones included.
            const string filtro = " FROM tbViaturas WHERE (@teMatricula = '' OR teMatricula LIKE CONCAT('%', @teMatricula, '%'))";
            var parametros = BaseDados.Parametros(("teMatricula", matricula ?? ""));
            // Runs before Paginacao is called on parametros, so the count uses only the plate
            // parameter.
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*)" + filtro, parametros));
            // The LIMIT needs @inicio and @numeroRegistos, which only Paginacao adds to the
            // parameters.
            return BaseDados.DevolveLista<MatriculaMarcaModeloModel>(con, "SELECT teMatricula, teMarca, teModelo" + filtro + " ORDER BY teMatricula LIMIT @inicio, @numeroRegistos",
                parametros.Paginacao(pagina, nRegistos));
        }
    }
}
