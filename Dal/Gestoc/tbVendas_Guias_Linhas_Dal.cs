using System.Collections.Generic;
using Model.Gestoc;
using System.Linq;
using Model.Zensazo;

namespace Dal.Gestoc
{
    /// <summary>
    /// Delivery-note lines: each belongs to its delivery note (teGuia_Tipo, inGuia_Numero), may come from an order line
    /// (teEncomenda_Tipo, inEncomenda_Numero, inEncomenda_Codigo) and may point at the sales-document line
    /// (teDocumento_Tipo, inDocumento_Numero, inDocumento_Codigo) that took it. Same database as the sales lines.
    /// </summary>
    public class tbVendas_Guias_Linhas_Dal
    {
        private const string Tabela = "tbVendas_Guias_Linhas";
        private static readonly string[] Colunas = LinhasDocumento.Colunas<tbVendas_Guias_Linhas_Model>();
        private static readonly string[] ColunasLinha = Colunas.Where(c => !new[] { "loGuia_Entrada", "loGuia_Saida", "teDocumento_Tipo", "inDocumento_Numero",
            "inDocumento_Codigo", "teEncomenda_Tipo", "inEncomenda_Numero", "inEncomenda_Codigo" }.Contains(c)).ToArray();

        private readonly string con;

        public tbVendas_Guias_Linhas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// inDocumento_Numero and teDocumento_Tipo are the delivery note's; zeros and empty texts filter nothing; inEntidade is the
        /// delivery note's client.
        /// </summary>
        public List<tbVendas_Guias_Linhas_Model> DevolveRegistos(int inCodigo, int inDocumento_Numero, string teDocumento_Tipo, string teReferencia, string teDescricao, int inEntidade, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbVendas_Guias_Linhas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("inDocumento_Numero", inDocumento_Numero), ("teDocumento_Tipo", teDocumento_Tipo ?? ""),
                    ("teReferencia", teReferencia ?? ""), ("teDescricao", teDescricao ?? ""), ("inEntidade", inEntidade)));
        }

        /// <summary>
        /// The delivery note's lines when its header carries the given registration.
        /// </summary>
        public List<tbVendas_Guias_Linhas_Simples_Model> DevolveRegistosMatricula(int inGuia_Numero, string teGuia_Tipo, string matricula)
        {
            return BaseDados.DevolveLista<tbVendas_Guias_Linhas_Simples_Model>(con,
                "SELECT l.inCodigo, l.inNumero_Linha, l.inArtigo, l.teReferencia, l.teDescricao, l.nuQuantidade, c.teMatricula FROM tbVendas_Guias_Linhas l " +
                "JOIN tbVendas_Cabecalhos c ON c.teDocumento_Tipo = l.teGuia_Tipo AND c.inDocumento_Numero = l.inGuia_Numero " +
                "WHERE l.inGuia_Numero = @numero AND l.teGuia_Tipo = @tipo AND c.teMatricula = @matricula ORDER BY l.inNumero_Linha",
                BaseDados.Parametros(("numero", inGuia_Numero), ("tipo", teGuia_Tipo), ("matricula", matricula)));
        }

        /// <summary>
        /// The delivery note's entry/exit flags, one row per delivery note.
        /// </summary>
        public List<tbVendas_Guias_Simplificado_Model> DevolveRegistos_Simplificado(int inGuiaNumero, string teGuiaTipo)
        {
            return BaseDados.DevolveLista<tbVendas_Guias_Simplificado_Model>(con,
                "SELECT inGuia_Numero, teGuia_Tipo, MAX(loGuia_Entrada) AS loGuia_Entrada, MAX(loGuia_Saida) AS loGuia_Saida " +
                "FROM tbVendas_Guias_Linhas WHERE inGuia_Numero = @numero AND teGuia_Tipo = @tipo GROUP BY inGuia_Numero, teGuia_Tipo",
                BaseDados.Parametros(("numero", inGuiaNumero), ("tipo", teGuiaTipo)));
        }

        public List<int> AdicionaLinha(List<tbVendas_Guias_Linhas_Model> modelo, bool executaProcedureNULL, out string saiMensagem)
        {
            return LinhasDocumento.Insere(con, Tabela, "teGuia_Tipo", "inGuia_Numero", Colunas, modelo, false, executaProcedureNULL, out saiMensagem);
        }

        /// <summary>
        /// The lines take the delivery note's next line numbers.
        /// </summary>
        public List<int> AdicionaLinhaNumeradoresAtualizados(List<tbVendas_Guias_Linhas_Model> modelo, bool executaProcedureNULL, out string saiMensagem)
        {
            return LinhasDocumento.Insere(con, Tabela, "teGuia_Tipo", "inGuia_Numero", Colunas, modelo, true, executaProcedureNULL, out saiMensagem);
        }

        /// <summary>
        /// Free-text lines: no article.
        /// </summary>
        public List<int> AdicionaLinha_Diversos(List<tbVendas_Guias_Linhas_Model> modelo, bool executaProcedureNULL, out string saiMensagem)
        {
            foreach (var linha in modelo)
                linha.inArtigo = 0;
            return LinhasDocumento.Insere(con, Tabela, "teGuia_Tipo", "inGuia_Numero", Colunas, modelo, true, executaProcedureNULL, out saiMensagem);
        }

        /// <summary>
        /// Every column of the line.
        /// </summary>
        public bool AlteraLinha(tbVendas_Guias_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            return LinhasDocumento.AlteraOuApaga(con, Tabela, Colunas, modelo, apagaSeQuantidadeZero, out saiMensagem);
        }

        /// <summary>
        /// The line's own columns, leaving its stock flags and its links to orders and documents.
        /// </summary>
        public bool AlteraLinhaGestoc(tbVendas_Guias_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            return LinhasDocumento.AlteraOuApaga(con, Tabela, ColunasLinha, modelo, apagaSeQuantidadeZero, out saiMensagem);
        }

        public bool AlteraCamposStock(tbVendas_Guias_Linhas_Model modelo, out string saiMensagem)
        {
            return LinhasDocumento.Altera(con, Tabela, new[] { "loGuia_Entrada", "loGuia_Saida" }, modelo, out saiMensagem);
        }

        /// <summary>
        /// The purchase that serves the line.
        /// </summary>
        public bool AlteraCamposCompra(tbVendas_Guias_Linhas_Model modelo, ref string saiMensagem)
        {
            return LinhasDocumento.Altera(con, Tabela, new[] { "teCompra_Tipo", "inCompra_Numero", "inCompra_Codigo" }, modelo, out saiMensagem);
        }

        /// <summary>
        /// Links delivery-note line inCodigo to the sales-document line that took it.
        /// </summary>
        public bool AlteraCamposLinha(int inDocumento_Numero, string teDocumento_Tipo, int inDocumento_Codigo, int inCodigo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbVendas_Guias_Linhas SET inDocumento_Numero = @n, teDocumento_Tipo = @t, inDocumento_Codigo = @c WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(("n", inDocumento_Numero), ("t", teDocumento_Tipo), ("c", inDocumento_Codigo), ("inCodigo", inCodigo)), out saiMensagem, "Linha inexistente: " + inCodigo);
        }

        public bool ApagaLinha(int inCodigo, ref string saiMensagem)
        {
            return LinhasDocumento.Apaga(con, Tabela, inCodigo, out saiMensagem);
        }
    }
}
