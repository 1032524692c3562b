using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    /// <summary>
    /// Order lines: each belongs to its order (teEncomenda_Tipo, inEncomenda_Numero) and may point at the sales document
    /// line (teDocumento_Tipo, inDocumento_Numero, inDocumento_Codigo) and the delivery-note line (teGuia_Tipo,
    /// inGuia_Numero, inGuia_Codigo) that took it.
    /// </summary>
    public class tbVendas_Encomendas_Linhas_Dal
    {
        private const string Tabela = "tbVendas_Encomendas_Linhas";
        private static readonly string[] Colunas = LinhasDocumento.Colunas<tbVendas_Encomendas_Linhas_Model>();
        private static readonly string[] ColunasLinha = Colunas.Where(c => !new[] { "loEncomenda_Entrada", "loEncomenda_Saida", "teDocumento_Tipo", "inDocumento_Numero",
            "inDocumento_Codigo", "teGuia_Tipo", "inGuia_Numero", "inGuia_Codigo" }.Contains(c)).ToArray();

        private readonly string con;

        public tbVendas_Encomendas_Linhas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// inDocumento_Numero and teDocumento_Tipo are the order's; zeros and empty texts filter nothing; inEntidade is the
        /// order's client.
        /// </summary>
        public List<tbVendas_Encomendas_Linhas_Model> DevolveRegistos(int inCodigo, int inDocumento_Numero, string teDocumento_Tipo, string teReferencia, string teDescricao, int inEntidade, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbVendas_Encomendas_Linhas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("inDocumento_Numero", inDocumento_Numero), ("teDocumento_Tipo", teDocumento_Tipo ?? ""),
                    ("teReferencia", teReferencia ?? ""), ("teDescricao", teDescricao ?? ""), ("inEntidade", inEntidade)));
        }

        /// <summary>
        /// The order's lines when its header carries the given registration.
        /// </summary>
        public List<tbVendas_Encomendas_Linhas_Simples_Model> DevolveRegistosMatricula(int inEncomenda_Numero, string teEncomenda_Tipo, string matricula)
        {
            return BaseDados.DevolveLista<tbVendas_Encomendas_Linhas_Simples_Model>(con,
                "SELECT l.inCodigo, l.inNumero_Linha, l.inArtigo, l.teReferencia, l.teDescricao, l.nuQuantidade, c.teMatricula FROM tbVendas_Encomendas_Linhas l " +
                "JOIN tbVendas_Cabecalhos c ON c.teDocumento_Tipo = l.teEncomenda_Tipo AND c.inDocumento_Numero = l.inEncomenda_Numero " +
                "WHERE l.inEncomenda_Numero = @numero AND l.teEncomenda_Tipo = @tipo AND c.teMatricula = @matricula ORDER BY l.inNumero_Linha",
                BaseDados.Parametros(("numero", inEncomenda_Numero), ("tipo", teEncomenda_Tipo), ("matricula", matricula)));
        }

        /// <summary>
        /// The order's entry/exit flags, one row per order.
        /// </summary>
        public List<tbVendas_Encomendas_Simplificado_Model> DevolveRegistos_Simplificado(int inEncomendaNumero, string teEncomendaTipo)
        {
            return BaseDados.DevolveLista<tbVendas_Encomendas_Simplificado_Model>(con,
                "SELECT inEncomenda_Numero, teEncomenda_Tipo, MAX(loEncomenda_Entrada) AS loEncomenda_Entrada, MAX(loEncomenda_Saida) AS loEncomenda_Saida " +
                "FROM tbVendas_Encomendas_Linhas WHERE inEncomenda_Numero = @numero AND teEncomenda_Tipo = @tipo GROUP BY inEncomenda_Numero, teEncomenda_Tipo",
                BaseDados.Parametros(("numero", inEncomendaNumero), ("tipo", teEncomendaTipo)));
        }

        public List<int> AdicionaLinha(List<tbVendas_Encomendas_Linhas_Model> modelo, bool executaProcedureNULL, out string saiMensagem)
        {
            return LinhasDocumento.Insere(con, Tabela, "teEncomenda_Tipo", "inEncomenda_Numero", Colunas, modelo, false, executaProcedureNULL, out saiMensagem);
        }

        /// <summary>
        /// The lines take the order's next line numbers.
        /// </summary>
        public List<int> AdicionaLinhaNumeradoresAtualizados(List<tbVendas_Encomendas_Linhas_Model> modelo, bool executaProcedureNULL, out string saiMensagem)
        {
            return LinhasDocumento.Insere(con, Tabela, "teEncomenda_Tipo", "inEncomenda_Numero", Colunas, modelo, true, executaProcedureNULL, out saiMensagem);
        }

        /// <summary>
        /// Free-text lines: no article.
        /// </summary>
        public List<int> AdicionaLinha_Diversos(List<tbVendas_Encomendas_Linhas_Model> modelo, bool executaProcedureNULL, out string saiMensagem)
        {
            foreach (var linha in modelo)
                linha.inArtigo = 0;
            return LinhasDocumento.Insere(con, Tabela, "teEncomenda_Tipo", "inEncomenda_Numero", Colunas, modelo, true, executaProcedureNULL, out saiMensagem);
        }

        /// <summary>
        /// Every column of the line.
        /// </summary>
        public bool AlteraLinha(tbVendas_Encomendas_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            return LinhasDocumento.AlteraOuApaga(con, Tabela, Colunas, modelo, apagaSeQuantidadeZero, out saiMensagem);
        }

        /// <summary>
        /// The line's own columns, leaving its stock flags and its links to documents and delivery notes.
        /// </summary>
        public bool AlteraLinhaZensazo(tbVendas_Encomendas_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            return LinhasDocumento.AlteraOuApaga(con, Tabela, ColunasLinha, modelo, apagaSeQuantidadeZero, out saiMensagem);
        }

        public bool AlteraCamposStock(tbVendas_Encomendas_Linhas_Model modelo, out string saiMensagem)
        {
            return LinhasDocumento.Altera(con, Tabela, new[] { "loEncomenda_Entrada", "loEncomenda_Saida" }, modelo, out saiMensagem);
        }

        /// <summary>
        /// The purchase that serves the line.
        /// </summary>
        public bool AlteraCamposCompras(tbVendas_Encomendas_Linhas_Model modelo, ref string saiMensagem)
        {
            return LinhasDocumento.Altera(con, Tabela, new[] { "teCompra_Tipo", "inCompra_Numero", "inCompra_Codigo" }, modelo, out saiMensagem);
        }

        /// <summary>
        /// Links order line inCodigo to the delivery-note line that took it.
        /// </summary>
        public bool AlteraCamposGuia(int inGuia_Numero, string teGuia_Tipo, int inGuia_Codigo, int inCodigo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbVendas_Encomendas_Linhas SET inGuia_Numero = @n, teGuia_Tipo = @t, inGuia_Codigo = @c WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(("n", inGuia_Numero), ("t", teGuia_Tipo), ("c", inGuia_Codigo), ("inCodigo", inCodigo)), out saiMensagem, "Linha inexistente: " + inCodigo);
        }

        /// <summary>
        /// Links order line inCodigo to the sales-document line that took it.
        /// </summary>
        public bool AlteraCamposLinha(int inDocumento_Numero, string teDocumento_Tipo, int inDocumento_Codigo, int inCodigo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbVendas_Encomendas_Linhas SET inDocumento_Numero = @n, teDocumento_Tipo = @t, inDocumento_Codigo = @c WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(("n", inDocumento_Numero), ("t", teDocumento_Tipo), ("c", inDocumento_Codigo), ("inCodigo", inCodigo)), out saiMensagem, "Linha inexistente: " + inCodigo);
        }

        public bool ApagaLinha(int inCodigo, out string saiMensagem)
        {
            return LinhasDocumento.Apaga(con, Tabela, inCodigo, out saiMensagem);
        }
    }
}
