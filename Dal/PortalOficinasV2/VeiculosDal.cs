/*
 * Reads a client's vehicles from tbViaturas and, for one plate, the sales documents filed under it
 * in the dossier, along with their lines and files, using the Gestoc connection read at
 * construction. Paged reads bind their filters once, count with the same FROM and WHERE text, then
 * fetch one page through Paginacao, so totals match the list. Documentos serves the service
 * history, its search and the quotes, and Linhas serves both kinds of document detail.
 * ValidaItemsOrcamento records approved quote lines, which the quote detail then reports as
 * Validado.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.PortalOficinasV2;

namespace Dal.PortalOficinasV2
{
    /// <summary>
    /// The client's vehicles (tbViaturas) and their history: the sales documents of a plate are the ones
    /// filed in its dossier (tbDossier), and the dossier's contents are the documents' files.
    /// </summary>
    public class VeiculosDal
    {
        /// <summary>
        /// Aliases give the model's property names; the owner column inProprietario is returned as
        /// IdCliente.
        /// </summary>
        private const string SelecaoViaturas = @"SELECT teMatricula AS Matricula, teMarca AS Marca, teModelo AS Modelo, teCombustivel AS Combustivel, teCor AS Cor, dhData_Matricula AS DataMatricula,
            inProprietario AS IdCliente, teNome AS Nome, dhData_Seguro AS DataSeguro, dhData_Inspecao AS DataInspecao FROM tbViaturas ";
        /// <summary>
        /// Has no FROM clause: Linhas appends one that defines the aliases l and a.
        /// </summary>
        private const string SelecaoLinhas = @"SELECT l.inCodigo AS Linha, a.teReferencia AS Referencia, a.teDesignacao AS Designacao, l.nuQuantidade AS Quantidade, l.moTotal_Liquido AS Total ";
        /// <summary>
        /// Each file row is joined to its dossier so callers can filter by the dossier's document.
        /// </summary>
        private const string SelecaoFicheiros = @"SELECT c.inCodigo AS Id, c.teChave AS Ficheiro, c.teDesignacao AS Designacao FROM tbDossier_Conteudo c JOIN tbDossier d ON d.inCodigo = c.inDossier ";
        private readonly string con = Ligacao.Gestoc();

        public List<VeiculosModel> DevolveTodos(int idCliente, string search, int pagina, int numeroRegistos, out int totalRegistos)
        {
            // Keeps only the owner's vehicles not marked inactive. An empty search keeps them all;
            // otherwise the text may appear in the plate, make or model.
            const string filtro = "WHERE inProprietario = @idCliente AND loInativo = 0 AND (@search = '' OR teMatricula LIKE CONCAT('%', @search, '%') OR teMarca LIKE CONCAT('%', @search, '%') OR teModelo LIKE CONCAT('%', @search, '%')) ";
            var parametros = BaseDados.Parametros(("idCliente", idCliente), ("search", search ?? ""));
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbViaturas " + filtro, parametros));
            return BaseDados.DevolveLista<VeiculosModel>(con, SelecaoViaturas + filtro + "ORDER BY teMatricula LIMIT @inicio, @numeroRegistos", parametros.Paginacao(pagina, numeroRegistos));
        }

        public VeiculosModel DevolveMatricula(string matricula)
        {
            // Looks up the plate alone, with no owner or inactive check.
            return BaseDados.DevolveLista<VeiculosModel>(con, SelecaoViaturas + "WHERE teMatricula = @matricula", BaseDados.Parametros(("matricula", matricula))).FirstOrDefault();
        }

        /// <summary>
        /// The insurance and inspection dates are what the client keeps in the portal.
        /// </summary>
        public bool AlteraRegisto(VeiculosModel model, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbViaturas SET dhData_Seguro = @DataSeguro, dhData_Inspecao = @DataInspecao WHERE teMatricula = @Matricula",
                BaseDados.Parametros(model), out saiMensagem, "Viatura não existe!");
        }

        public List<Top5VeiculosSeguro> DevolveTop5VeiculosSeguro(DateTime data, int idCliente)
        {
            // Sorted ascending by insurance date from @data, with the plate breaking ties, at most
            // five rows. Vehicles with no date fail the >= test.
            return BaseDados.DevolveLista<Top5VeiculosSeguro>(con, "SELECT teMatricula AS Matricula, dhData_Seguro AS DataSeguro FROM tbViaturas WHERE inProprietario = @idCliente AND dhData_Seguro >= @data ORDER BY dhData_Seguro, teMatricula LIMIT 5",
                BaseDados.Parametros(("idCliente", idCliente), ("data", data)));
        }

        public List<Top5VeiculosInspecao> DevolveTop5VeiculosInspecao(DateTime data, int idCliente)
        {
            // Same as the insurance list, on the inspection date.
            return BaseDados.DevolveLista<Top5VeiculosInspecao>(con, "SELECT teMatricula AS Matricula, dhData_Inspecao AS DataInspecao FROM tbViaturas WHERE inProprietario = @idCliente AND dhData_Inspecao >= @data ORDER BY dhData_Inspecao, teMatricula LIMIT 5",
                BaseDados.Parametros(("idCliente", idCliente), ("data", data)));
        }

        public List<CadastroModel> DevolveCadastro(string matricula, int pagina, int numeroRegistos, List<string> tipoDocumento, out int totalRegistos)
        {
            // An empty search string switches the search condition off.
            return Documentos<CadastroModel>(matricula, pagina, numeroRegistos, tipoDocumento, "", out totalRegistos);
        }

        /// <summary>
        /// The search matches the document's number or the reference or designation of one of its lines.
        /// </summary>
        public List<CadastroModel> DevolveCadastroPesquisa(string matricula, int pagina, int numeroRegistos, List<string> tipoDocumento, string pesquisa, out int totalRegistos)
        {
            return Documentos<CadastroModel>(matricula, pagina, numeroRegistos, tipoDocumento, pesquisa ?? "", out totalRegistos);
        }

        public List<OrcamentoModel> DevolveOrcamentos(string matricula, int pagina, int numeroRegistos, List<string> tipoDocumento, out int totalRegistos)
        {
            return Documentos<OrcamentoModel>(matricula, pagina, numeroRegistos, tipoDocumento, "", out totalRegistos);
        }

        /// <summary>
        /// Counts and pages the sales documents of the given types that have a dossier row with
        /// this plate and the same type and number. The search keeps a document whose number equals
        /// the text, or one with a line whose article reference or designation contains it.
        /// </summary>
        private List<T> Documentos<T>(string matricula, int pagina, int numeroRegistos, List<string> tipoDocumento, string pesquisa, out int totalRegistos) where T : new()
        {
            var parametros = BaseDados.Parametros(("matricula", matricula), ("pesquisa", pesquisa));
            // Placeholders @tipo0, @tipo1 and so on keep the types bound, and tipoDocumento must
            // not be null. An empty list gives IN (NULL), so no document matches.
            for (int i = 0; i < tipoDocumento.Count; i++) parametros["tipo" + i] = tipoDocumento[i];
            string tipos = tipoDocumento.Any() ? string.Join(", ", tipoDocumento.Select((x, i) => "@tipo" + i)) : "NULL";
            // The number is compared as text, so "123" finds document 123 but not 1234. Lines need
            // a matching article through the inner JOIN to be found by the search.
            string origem = $@"FROM tbVendas_Cabecalhos v
                WHERE v.teDocumento_Tipo IN ({tipos})
                  AND EXISTS (SELECT 1 FROM tbDossier d WHERE d.teMatricula = @matricula AND d.teDocumento_Tipo = v.teDocumento_Tipo AND d.inDocumento_Numero = v.inDocumento_Numero)
                  AND (@pesquisa = '' OR CAST(v.inDocumento_Numero AS CHAR) = @pesquisa OR EXISTS (SELECT 1 FROM tbVendas_Linhas l JOIN tbArtigos a ON a.inNumero = l.inArtigo
                       WHERE l.teDocumento_Tipo = v.teDocumento_Tipo AND l.inDocumento_Numero = v.inDocumento_Numero
                         AND (a.teReferencia LIKE CONCAT('%', @pesquisa, '%') OR a.teDesignacao LIKE CONCAT('%', @pesquisa, '%')))) ";
            // Count and page share origem and parametros, so totalRegistos counts exactly what the
            // pages walk through.
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) " + origem, parametros));
            return BaseDados.DevolveLista<T>(con, "SELECT v.teDocumento_Tipo AS TipoDocumento, v.inDocumento_Numero AS NumeroDocumento, v.dhData_Emissao AS Data, v.moTotal_Liquido AS Total "
                + origem + "ORDER BY v.dhData_Emissao DESC, v.inDocumento_Numero DESC LIMIT @inicio, @numeroRegistos", parametros.Paginacao(pagina, numeroRegistos));
        }

        public List<CadastroDetalheModel> DevolveCadastroDetalhe(string tipoDocumento, int numeroDocumento, int pagina, int numeroRegistos, out int totalRegistos)
        {
            return Linhas<CadastroDetalheModel>(SelecaoLinhas, tipoDocumento, numeroDocumento, pagina, numeroRegistos, out totalRegistos);
        }

        public List<OrcamentoDetalheModel> DevolveOrcamentoDetalhe(string tipoDocumento, int numeroDocumento, int pagina, int numeroRegistos, out int totalRegistos)
        {
            // The leading comma adds a Validado column to the selection: 1 when the line has a row
            // in tbWeb_Orcamentos_Linhas, as written by ValidaItemsOrcamento, otherwise 0.
            return Linhas<OrcamentoDetalheModel>(SelecaoLinhas + @", EXISTS (SELECT 1 FROM tbWeb_Orcamentos_Linhas o WHERE o.teDocumento_Tipo = l.teDocumento_Tipo
                AND o.inDocumento_Numero = l.inDocumento_Numero AND o.inLinha = l.inCodigo) AS Validado ", tipoDocumento, numeroDocumento, pagina, numeroRegistos, out totalRegistos);
        }

        /// <summary>
        /// Counts and pages the lines of one document in line-code order. selecao must end with a
        /// space, since origem is appended straight after it.
        /// </summary>
        private List<T> Linhas<T>(string selecao, string tipoDocumento, int numeroDocumento, int pagina, int numeroRegistos, out int totalRegistos) where T : new()
        {
            // The LEFT JOIN keeps lines with no matching article, with a null reference and
            // designation.
            const string origem = "FROM tbVendas_Linhas l LEFT JOIN tbArtigos a ON a.inNumero = l.inArtigo WHERE l.teDocumento_Tipo = @tipoDocumento AND l.inDocumento_Numero = @numeroDocumento ";
            var parametros = BaseDados.Parametros(("tipoDocumento", tipoDocumento), ("numeroDocumento", numeroDocumento));
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) " + origem, parametros));
            return BaseDados.DevolveLista<T>(con, selecao + origem + "ORDER BY l.inCodigo LIMIT @inicio, @numeroRegistos", parametros.Paginacao(pagina, numeroRegistos));
        }

        public List<CadastroFicheiroModel> DevolveFicheirosCadastro(string tipoDocumento, int numeroDocumento)
        {
            // Returns all files of the document's dossier, in content-code order.
            return BaseDados.DevolveLista<CadastroFicheiroModel>(con, SelecaoFicheiros + "WHERE d.teDocumento_Tipo = @tipoDocumento AND d.inDocumento_Numero = @numeroDocumento ORDER BY c.inCodigo",
                BaseDados.Parametros(("tipoDocumento", tipoDocumento), ("numeroDocumento", numeroDocumento)));
        }

        public List<CadastroFicheiroModel> DevolveFicheirosCadastroId(int id)
        {
            // Finds a file by its content code alone, still joined to its dossier.
            return BaseDados.DevolveLista<CadastroFicheiroModel>(con, SelecaoFicheiros + "WHERE c.inCodigo = @id", BaseDados.Parametros(("id", id)));
        }

        public List<OrcamentoFicheiroModel> DevolveFicheirosOrcamento(string tipoDocumento, int numeroDocumento)
        {
            // Same query as DevolveFicheirosCadastro, mapped to the quote file model.
            return BaseDados.DevolveLista<OrcamentoFicheiroModel>(con, SelecaoFicheiros + "WHERE d.teDocumento_Tipo = @tipoDocumento AND d.inDocumento_Numero = @numeroDocumento ORDER BY c.inCodigo",
                BaseDados.Parametros(("tipoDocumento", tipoDocumento), ("numeroDocumento", numeroDocumento)));
        }

        /// <summary>
        /// The client approves lines of the quote; every line must belong to it.
        /// </summary>
        public bool ValidaItemsOrcamento(string tipoDocumento, int numeroDocumento, List<int> listaLinhas, out string saiMensagem)
        {
            // Placeholders @linha0, @linha1 and so on bind each line code. Unlike the type lists
            // there is no NULL fallback, so listaLinhas must hold at least one code.
            var parametros = BaseDados.Parametros(("tipoDocumento", tipoDocumento), ("numeroDocumento", numeroDocumento));
            for (int i = 0; i < listaLinhas.Count; i++) parametros["linha" + i] = listaLinhas[i];
            string linhas = string.Join(", ", listaLinhas.Select((x, i) => "@linha" + i));
            long doOrcamento = Convert.ToInt64(BaseDados.Escalar(con, $"SELECT COUNT(*) FROM tbVendas_Linhas WHERE teDocumento_Tipo = @tipoDocumento AND inDocumento_Numero = @numeroDocumento AND inCodigo IN ({linhas})", parametros));
            // Each matching line counts once, so duplicates are compared through Distinct. For [5,
            // 5, 9] two lines are expected; if 9 belongs to another document the count is 1 and
            // nothing is written.
            if (doOrcamento != listaLinhas.Distinct().Count())
            {
                saiMensagem = "Linhas não pertencem ao orçamento!";
                return false;
            }
            // Copies the lines from tbVendas_Linhas, so only real lines of this document are
            // written, stamped with NOW(). INSERT IGNORE makes MySQL skip rows that would break a
            // key instead of failing the statement.
            return BaseDados.Escreve(con, $@"INSERT IGNORE INTO tbWeb_Orcamentos_Linhas (teDocumento_Tipo, inDocumento_Numero, inLinha, dhData)
                SELECT teDocumento_Tipo, inDocumento_Numero, inCodigo, NOW() FROM tbVendas_Linhas WHERE teDocumento_Tipo = @tipoDocumento AND inDocumento_Numero = @numeroDocumento AND inCodigo IN ({linhas})",
                parametros, out saiMensagem);
        }
    }
}
