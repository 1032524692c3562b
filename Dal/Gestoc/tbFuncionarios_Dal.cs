/*
 * Reads, adds and updates tbFuncionarios rows. Reads run a caller-supplied SQL file with paging.
 * Adds let the database assign the code and return it. Updates rewrite the editable fields of the
 * employee addressed by byCodigo.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbFuncionarios_Dal
    {
        private readonly string con;

        public tbFuncionarios_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0, group 0, an empty name, branch 0 and null flags filter nothing; the name matches in part.
        /// </summary>
        public List<tbFuncionarios_Model> DevolveRegistos(int idFuncionario, int inGrupo, string nomeFuncionario, int byFilial, bool? loInactivo, int? pagina, int? numeroRegistos, bool? loVendedor, string ficheiroSql)
        {
            // The nullable flags go to Parametros unchanged, while a null name becomes empty text.
            return BaseDados.DevolveLista<tbFuncionarios_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("idFuncionario", idFuncionario), ("inGrupo", inGrupo), ("nomeFuncionario", nomeFuncionario ?? ""), ("byFilial", byFilial),
                    ("loInactivo", loInactivo), ("loVendedor", loVendedor)).Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// The new code, or 0 with the reason in saiMensagem.
        /// </summary>
        public int AdicionaRegisto(tbFuncionarios_Model model, out string saiMensagem)
        {
            // byCodigo is not listed, so the database assigns it and EscreveNovo hands it back
            // through codigo.
            BaseDados.EscreveNovo(con, "INSERT INTO tbFuncionarios (teNome, teMail, teTelefone, byFilial, loInactivo, loVendedor) " +
                "VALUES (@teNome, @teMail, @teTelefone, @byFilial, @loInactivo, @loVendedor)", BaseDados.Parametros(model), out int codigo, out saiMensagem);
            return codigo;
        }

        public bool AlteraRegisto(tbFuncionarios_Model model, out string saiMensagem)
        {
            // All six columns take the model's values, so the model must carry current values for
            // every field, not only the changed ones.
            return BaseDados.Escreve(con, "UPDATE tbFuncionarios SET teNome = @teNome, teMail = @teMail, teTelefone = @teTelefone, byFilial = @byFilial, " +
                "loInactivo = @loInactivo, loVendedor = @loVendedor WHERE byCodigo = @byCodigo", BaseDados.Parametros(model), out saiMensagem,
                "O funcionário " + model.byCodigo + " não existe.");
        }
    }
}
