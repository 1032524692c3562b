using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    /// <summary>
    /// Sales-document lines (teDocumento_Tipo, inDocumento_Numero); a line may come from an order line (teEncomenda_Tipo,
    /// inEncomenda_Numero, inEncomenda_Codigo) or a delivery-note line (teGuia_Tipo, inGuia_Numero, inGuia_Codigo).
    /// </summary>
    public class tbVendas_Linhas_Dal
    {
        private const string Tabela = "tbVendas_Linhas";
        private static readonly string[] Colunas = LinhasDocumento.Colunas<tbVendas_Linhas_Model>();
        private static readonly string[] ColunasLinha = Colunas.Where(c => !new[] { "loDocumento_Entrada", "loDocumento_Saida", "loEncomenda_Entrada", "loEncomenda_Saida",
            "loGuia_Entrada", "loGuia_Saida" }.Contains(c)).ToArray();

        private readonly string con;

        public tbVendas_Linhas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Zeros and empty texts filter nothing; inEntidade is the document's client; tePosicao the line's position text.
        /// </summary>
        public List<tbVendas_Linhas_Model> DevolveRegistos(int inCodigo, int inDocumento_Numero, string teDocumento_Tipo, string teReferencia, string teDescricao, int inEntidade, string tePosicao, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbVendas_Linhas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("inDocumento_Numero", inDocumento_Numero), ("teDocumento_Tipo", teDocumento_Tipo ?? ""),
                    ("teReferencia", teReferencia ?? ""), ("teDescricao", teDescricao ?? ""), ("inEntidade", inEntidade), ("tePosicao", tePosicao ?? "")));
        }

        /// <summary>
        /// The document's lines when its header carries the given registration.
        /// </summary>
        public List<tbVendas_Linhas_Simples_Model> DevolveRegistosMatricula(int inDocumento_Numero, string teDocumento_Tipo, string matricula)
        {
            return BaseDados.DevolveLista<tbVendas_Linhas_Simples_Model>(con,
                "SELECT l.inCodigo, l.inNumero_Linha, l.inArtigo, l.teReferencia, l.teDescricao, l.nuQuantidade, c.teMatricula FROM tbVendas_Linhas l " +
                "JOIN tbVendas_Cabecalhos c ON c.teDocumento_Tipo = l.teDocumento_Tipo AND c.inDocumento_Numero = l.inDocumento_Numero " +
                "WHERE l.inDocumento_Numero = @numero AND l.teDocumento_Tipo = @tipo AND c.teMatricula = @matricula ORDER BY l.inNumero_Linha",
                BaseDados.Parametros(("numero", inDocumento_Numero), ("tipo", teDocumento_Tipo), ("matricula", matricula)));
        }

        public List<int> AdicionaLinha(List<tbVendas_Linhas_Model> modelo, bool executaProcedureNULL, out string saiMensagem)
        {
            return LinhasDocumento.Insere(con, Tabela, "teDocumento_Tipo", "inDocumento_Numero", Colunas, modelo, false, executaProcedureNULL, out saiMensagem);
        }

        /// <summary>
        /// The lines take the document's next line numbers.
        /// </summary>
        public List<int> AdicionaLinhaNumeradoresAtualizados(List<tbVendas_Linhas_Model> modelo, bool executaProcedureNULL, out string saiMensagem)
        {
            return LinhasDocumento.Insere(con, Tabela, "teDocumento_Tipo", "inDocumento_Numero", Colunas, modelo, true, executaProcedureNULL, out saiMensagem);
        }

        /// <summary>
        /// Free-text lines: no article.
        /// </summary>
        public List<int> AdicionaLinha_Diversos(List<tbVendas_Linhas_Model> modelo, bool executaProcedureNULL, out string saiMensagem)
        {
            foreach (var linha in modelo)
                linha.inArtigo = 0;
            return LinhasDocumento.Insere(con, Tabela, "teDocumento_Tipo", "inDocumento_Numero", Colunas, modelo, true, executaProcedureNULL, out saiMensagem);
        }

        public bool AlteraLinha(tbVendas_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            return LinhasDocumento.AlteraOuApaga(con, Tabela, Colunas, modelo, apagaSeQuantidadeZero, out saiMensagem);
        }

        /// <summary>
        /// The line's own columns, leaving its stock flags.
        /// </summary>
        public bool AlteraLinhaZensazo(tbVendas_Linhas_Model modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            return LinhasDocumento.AlteraOuApaga(con, Tabela, ColunasLinha, modelo, apagaSeQuantidadeZero, out saiMensagem);
        }

        /// <summary>
        /// Whether the line moved stock in or out, or why not (its order's or delivery note's flags).
        /// </summary>
        public bool AlteraCamposStock(tbVendas_Linhas_Model modelo, out string saiMensagem)
        {
            return LinhasDocumento.Altera(con, Tabela, new[] { "loDocumento_Entrada", "loDocumento_Saida", "loEncomenda_Entrada", "loEncomenda_Saida", "loGuia_Entrada", "loGuia_Saida" },
                modelo, out saiMensagem);
        }

        /// <summary>
        /// The purchase that serves the line.
        /// </summary>
        public bool AlteraCamposCompra(tbVendas_Linhas_Model modelo, ref string saiMensagem)
        {
            return LinhasDocumento.Altera(con, Tabela, new[] { "teCompra_Tipo", "inCompra_Numero", "inCompra_Codigo" }, modelo, out saiMensagem);
        }

        public bool ApagaLinha(tbVendas_Linhas_Model modelo, out string saiMensagem)
        {
            return LinhasDocumento.Apaga(con, Tabela, modelo.inCodigo, out saiMensagem);
        }
    }
}
