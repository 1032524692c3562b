using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbFornecedores_Dal
    {
        private const string Colunas = "teNome, teContribuinte, teMorada, teCodigo_Postal, teLocalidade, tePais, teTelefone, teTelemovel, teEmail, byMercado_Tipo, loInactivo";
        private readonly string con;

        public tbFornecedores_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Runs tbFornecedores.sql: designacao is contained in the name, nif matches whole, contacto is contained in a
        /// phone or e-mail; id 0, '' and a null inativo filter nothing. campoOrdenacao inCodigo or teContribuinte, else by name.
        /// </summary>
        public List<tbFornecedores_Model> DevolveRegistos(string designacao, int id, string nif, int? pagina, int? numeroRegistos, bool? inativo, string contacto, string campoOrdenacao, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbFornecedores_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("designacao", designacao ?? ""), ("id", id), ("nif", nif ?? ""), ("inativo", inativo), ("contacto", contacto ?? ""),
                    ("campoOrdenacao", campoOrdenacao ?? "")).Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// The new supplier's code, or 0 with the reason in saiMensagem.
        /// </summary>
        public int NovoFornecedor(tbFornecedores_Model modelo, out string saiMensagem)
        {
            BaseDados.EscreveNovo(con, "INSERT INTO tbFornecedores (" + Colunas + ") VALUES (@" + Colunas.Replace(", ", ", @") + ")",
                BaseDados.Parametros(modelo), out int codigo, out saiMensagem);
            return codigo;
        }

        public bool AtualizaFornecedor(tbFornecedores_Model modelo, out string saiMensagem)
        {
            var atribuicoes = string.Join(", ", Colunas.Split(',').Select(c => c.Trim() + " = @" + c.Trim()));
            return BaseDados.Escreve(con, "UPDATE tbFornecedores SET " + atribuicoes + " WHERE inCodigo = @inCodigo", BaseDados.Parametros(modelo), out saiMensagem,
                "O fornecedor " + modelo.inCodigo + " não existe.");
        }
    }
}
