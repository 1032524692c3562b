/*
 * Reads and writes the clients of tbClientes. The list methods send the parameter set built by
 * Filtros to a .sql file, overriding a key where needed and adding paging, so the query always
 * receives the same names. The Tornevan lookups reuse that set with the entity ids. Writes go
 * straight to the table: an insert returning the new code, two updates that differ only in which
 * columns they write, and a delete by code. The insert and both updates set loAlterado to 1.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbClientes_Dal
    {
        /// <summary>
        /// Writable columns in one comma-separated text. The insert prefixes each with @ for its
        /// values, and the full update splits it into assignments. A column added here therefore
        /// reaches both, and it needs a matching model property.
        /// </summary>
        private const string Colunas = "teNome, teContribuinte, teMorada, inCodigo_Postal, inLocalidade, teTelefone, teContacto, teSMS, teMail, inGrupo, byVendedor, " +
            "teCategoria, byPreco, byExpedicao, nuDesconto, moLimite_Dinheiro, inLimite_Dias, loValor_Liquido, loMercado_Nacional, loAutorizo_Transmissao_Dados, " +
            "teNumero_Identificacao, dhNumero_Identificacao_Data_Validade, loInativo";
        private readonly string con;

        public tbClientes_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Empty texts, id 0, seller 0 and null flags filter nothing. designacao matches part of the name,
        /// teNomeCliente the whole name; nif matches whole unless nifContido. campoOrdenacao inCodigo or
        /// teContribuinte sorts by that column, anything else by name.
        /// </summary>
        public List<tbClientes_Model> DevolveRegistos(string designacao, int id, string nif, int? pagina, int? numeroRegistos, bool? inativo, string contacto,
            string campoOrdenacao, string teNomeCliente, bool? nifContido, bool? registosAlterados, int byVendedor, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbClientes_Model>(con, BaseDados.LeSql(ficheiroSql),
                Filtros(designacao, id, nif, inativo, contacto, campoOrdenacao, teNomeCliente, nifContido, registosAlterados, byVendedor).Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// codigoCliente is the client's code as typed; empty filters nothing.
        /// </summary>
        public List<tbClientes_Model> DevolveRegistosDevolucoes(int id, string designacao, string codigoCliente, string nif, int? pagina, int? numeroRegistos, bool? inativo,
            string campoOrdenacao, string ficheiroSql)
        {
            // Contact, whole name, nifContido, the changed flag and the seller are neutral here;
            // only the filters and ordering passed in come from the caller.
            var parametros = Filtros(designacao, id, nif, inativo, "", campoOrdenacao, "", null, null, 0);
            // Trimmed so that ' 123 ' matches the code 123; this replaces the empty value Filtros
            // puts in.
            parametros["codigoCliente"] = (codigoCliente ?? "").Trim();
            return BaseDados.DevolveLista<tbClientes_Model>(con, BaseDados.LeSql(ficheiroSql), parametros.Paginacao(pagina, numeroRegistos));
        }

        public List<Clientes_Model> DevolveRegistosV2(string designacao, int id, string nif, int? pagina, int? numeroRegistos, bool? inativo, string contacto,
            string campoOrdenacao, string teNomeCliente, bool? nifContido, bool? registosAlterados, int byVendedor, string ficheiroSql)
        {
            return BaseDados.DevolveLista<Clientes_Model>(con, BaseDados.LeSql(ficheiroSql),
                Filtros(designacao, id, nif, inativo, contacto, campoOrdenacao, teNomeCliente, nifContido, registosAlterados, byVendedor).Paginacao(pagina, numeroRegistos));
        }

        /// <summary>
        /// The first client with exactly this name, or null.
        /// </summary>
        public Clientes_Model DevolveClienteNome(string nome, string ficheiroSql)
        {
            // Asks for page 1 of 1 row with teNomeCliente set to the name and every other filter
            // neutral, so at most one client comes back.
            return DevolveRegistosV2("", 0, "", 1, 1, null, "", "", nome ?? "", null, null, 0, ficheiroSql).FirstOrDefault();
        }

        public Clientes_Model DevolveClienteEntidadeIdTornevan(string entidadeId, string ficheiroSql)
        {
            return DevolveClientesEntidadeIdTornevan(new List<string> { entidadeId }, ficheiroSql).FirstOrDefault();
        }

        /// <summary>
        /// Clients whose Tornevan entity id is in the list; an empty list gives none.
        /// </summary>
        public List<Clientes_Model> DevolveClientesEntidadeIdTornevan(List<string> listaIdsEntidade, string ficheiroSql)
        {
            // Blank and whitespace-only ids are dropped; a null list counts as empty.
            var ids = (listaIdsEntidade ?? new List<string>()).Where(i => !string.IsNullOrWhiteSpace(i)).ToList();
            // When nothing is left, no query runs at all.
            if (!ids.Any())
                return new List<Clientes_Model>();
            var parametros = Filtros("", 0, "", null, "", "", "", null, null, 0);
            // The ids go as one comma list: ['A7', 'B2'] becomes 'A7,B2'.
            parametros["entidadesId"] = string.Join(",", ids);
            return BaseDados.DevolveLista<Clientes_Model>(con, BaseDados.LeSql(ficheiroSql), parametros.Paginacao(null, null));
        }

        /// <summary>
        /// The client with this taxpayer number, or null.
        /// </summary>
        public ClientesDados DevolveDadosClientes(string nif)
        {
            // When several clients share the number, ORDER BY loInativo puts rows with loInativo 0
            // first, and then the lowest code wins.
            return BaseDados.DevolveLista<ClientesDados>(con, "SELECT inCodigo, teNome, teContribuinte, teMorada, teTelefone, teMail FROM tbClientes " +
                "WHERE teContribuinte = @nif ORDER BY loInativo, inCodigo LIMIT 1", BaseDados.Parametros(("nif", nif ?? ""))).FirstOrDefault();
        }

        public bool VerificaExisteSocioTornevan(string entidadeId)
        {
            // COUNT(*) is read as a 64-bit number and any match gives true; a null id is compared
            // as an empty string.
            return System.Convert.ToInt64(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbClientes WHERE teEntidadeId = @entidadeId",
                BaseDados.Parametros(("entidadeId", entidadeId ?? "")))) > 0;
        }

        /// <summary>
        /// The new client's code, or 0 with the reason in saiMensagem.
        /// </summary>
        public int NovoCliente(tbClientes_Model modelo, out string saiMensagem)
        {
            // Colunas.Replace turns 'teNome, teContribuinte' into 'teNome, @teContribuinte', and
            // the @ in the literal covers the first name. loAlterado is always 1 for a new client.
            BaseDados.EscreveNovo(con, "INSERT INTO tbClientes (" + Colunas + ", loAlterado) VALUES (@" + Colunas.Replace(", ", ", @") + ", 1)",
                BaseDados.Parametros(modelo), out int codigo, out saiMensagem);
            return codigo;
        }

        /// <summary>
        /// Writes every column of the client and marks it changed.
        /// </summary>
        public bool AtualizaCliente(tbClientes_Model modelo, out string saiMensagem)
        {
            return Atualiza(modelo, Colunas, out saiMensagem);
        }

        /// <summary>
        /// Writes only the identification and contact columns, as the Zensazo screens edit them.
        /// </summary>
        public bool AtualizaCliente_Zensazo(tbClientes_Model modelo, out string saiMensagem)
        {
            // These nine names go through Atualiza like Colunas does, so loAlterado is set here
            // too.
            return Atualiza(modelo, "teNome, teContribuinte, teMorada, inCodigo_Postal, inLocalidade, teTelefone, teContacto, teSMS, teMail", out saiMensagem);
        }

        public bool ApagaCliente(int codigo, out string saiMensagem)
        {
            // Deletes by code only; the last argument is the does-not-exist text for that code.
            return BaseDados.Escreve(con, "DELETE FROM tbClientes WHERE inCodigo = @codigo", BaseDados.Parametros(("codigo", codigo)), out saiMensagem,
                "O cliente " + codigo + " não existe.");
        }

        private bool Atualiza(tbClientes_Model modelo, string colunas, out string saiMensagem)
        {
            var atribuicoes = string.Join(", ", colunas.Split(',').Select(c => c.Trim() + " = @" + c.Trim()));
            return BaseDados.Escreve(con, "UPDATE tbClientes SET " + atribuicoes + ", loAlterado = 1 WHERE inCodigo = @inCodigo", BaseDados.Parametros(modelo), out saiMensagem,
                "O cliente " + modelo.inCodigo + " não existe.");
        }

        /// <summary>
        /// Builds the full parameter set that every client query gets. Null texts become empty
        /// strings and a null nifContido becomes false, while inativo and registosAlterados stay
        /// null. codigoCliente and entidadesId start empty for the methods that fill them.
        /// </summary>
        private static Dictionary<string, object> Filtros(string designacao, int id, string nif, bool? inativo, string contacto, string campoOrdenacao,
            string teNomeCliente, bool? nifContido, bool? registosAlterados, int byVendedor)
        {
            return BaseDados.Parametros(("designacao", designacao ?? ""), ("id", id), ("nif", nif ?? ""), ("inativo", inativo), ("contacto", contacto ?? ""),
                ("campoOrdenacao", campoOrdenacao ?? ""), ("teNomeCliente", teNomeCliente ?? ""), ("nifContido", nifContido.GetValueOrDefault()),
                ("registosAlterados", registosAlterados), ("byVendedor", byVendedor), ("codigoCliente", ""), ("entidadesId", ""));
        }
    }
}
