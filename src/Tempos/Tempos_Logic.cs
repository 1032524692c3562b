/*
 * Reads and extends sales documents of three kinds, chosen by the header's byTipo: 0 uses the
 * sales line table, 1 the guide line table and 2 the order line table, each through its own line
 * logic class. Each public method loads the header by document type and number through
 * tbVendas_Cabecalhos_Logic, then branches on byTipo to read or write the matching lines. New
 * lines are built once as a LinhaGenerica_Model and converted into the table-specific model before
 * insertion. DevolveProximoNumeroLinha is called while the line is built, before it is inserted,
 * so it numbers the line from the lines already stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Logic.Tempos
{
    /// <summary>
    /// Has no fields; every method creates the logic objects it needs, so an instance carries
    /// nothing from one call to the next.
    /// </summary>
    public class Tempos_Logic
    {
        /// <summary>
        /// Devolve um Documneto do Gestoc atravês do Tipo e Num
        /// </summary>
        /// <param name="tipo">Tipo documento Ex: ORC</param>
        /// <param name="num">Numero Documento Ex: 20110021</param>
        public Model.Tempos.Documento_Model DevolveDocumento(string tipo, int num)
        {
            Logic.Zensazo.tbVendas_Cabecalhos_Logic cabecalhosLogic = new Zensazo.tbVendas_Cabecalhos_Logic();

            // Looks up the header with a one-element type list and the number. All other filters
            // are passed as empty, zero, DateTime.MinValue or null, and only the first match is
            // kept.
            Model.Zensazo.tbVendas_Cabecalhos_Model documento = cabecalhosLogic.DevolveRegistos(new List<int>() { }, false, new List<string>() { tipo }, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, num, "", 0, 0, out int total, "", "", 0, 0, null, null, null, null, null, null, null, null, null, null, null).FirstOrDefault();

            // A missing header returns an empty Documento_Model rather than null, so callers
            // always receive an object, even when the type and number match nothing.
            if (documento == null)
                return new Model.Tempos.Documento_Model();

            Model.Tempos.Documento_Model doc = new Model.Tempos.Documento_Model(documento);

            // byTipo picks the line table: 0 reads sales lines, 1 guide lines and 2 order lines.
            // Each list is mapped to LinhaGenerica_Model so that callers see a single line shape.
            switch (documento.byTipo)
            {
                case 0:
                    List<Model.Zensazo.tbVendas_Linhas_Model> linhasVendas = new Logic.Zensazo.tbVendas_Linhas_Logic().DevolveRegistos(0, num, tipo, "", "", 0, "");

                    doc.Linhas = linhasVendas.Select(x => new Model.Tempos.LinhaGenerica_Model(x)).ToList();
                    break;
                case 1:
                    List<Model.Zensazo.tbVendas_Guias_Linhas_Model> linhasGuias = new Logic.Zensazo.tbVendas_Guias_Linhas_Logic().DevolveRegistos(0, num, tipo, "", "", 0);

                    doc.Linhas = linhasGuias.Select(x => new Model.Tempos.LinhaGenerica_Model(x)).ToList();
                    break;

                case 2:
                    List<Model.Zensazo.tbVendas_Encomendas_Linhas_Model> linhasEncmendas = new Logic.Zensazo.tbVendas_Encomendas_Linhas_Logic().DevolveRegistos(0, num, tipo, "", "", 0);

                    doc.Linhas = linhasEncmendas.Select(x => new Model.Tempos.LinhaGenerica_Model(x)).ToList();
                    break;
                // Any other byTipo gets an empty list, so Linhas is set on every path once a
                // header is found.
                default:
                    doc.Linhas = new List<Model.Tempos.LinhaGenerica_Model>();
                    break;
            }

            return doc;
        }

        /// <summary>
        /// Adiciona uma linha a um documeto de Vendas do Gestoc
        /// </summary>
        /// <param name="docTipo">Tipo documento Ex: ORC</param>
        /// <param name="docNum">Num Documento Ex: 20110021</param>
        /// <param name="idArtigo">Id do Artigo dentro do gestoc</param>
        /// <param name="quantidade">Quantidade</param>
        public Boolean AdicionaLinha(string docTipo, int docNum, int idArtigo, float quantidade, int operador)
        {
            // Loads the header, the article by id and the operator by number, keeping only the
            // first match of each query.
            Model.Zensazo.tbVendas_Cabecalhos_Model documento = new Logic.Zensazo.tbVendas_Cabecalhos_Logic().DevolveRegistos(new List<int>() { }, false, new List<string>() { docTipo }, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, docNum, "", 0, 0, out int total, "", "", 0, 0, null, null, null, null, null, null, null, null, null, null, null).FirstOrDefault();

            Model.Zensazo.tbArtigos_Model artigo = new Logic.Zensazo.tbArtigos_Logic().DevolveRegistos(idArtigo, "", null, null, null, null, null, null, null, null, "", "", "", null, null, null, null, null, "", null, null, null, "", false, null, "", "", "", "", "", "", "", "", null, out int totalArtigos).FirstOrDefault();

            Model.GestocSistema.tbOperadores_Model tbOperador = new Logic.GestocSistema.tbOperadores_Logic().DevolveRegistos("", operador, 0).FirstOrDefault();

            // Returns false before anything is written when the header, the article or the
            // operator is missing, or when the operator's byNumero is zero.
            if (documento == null || artigo == null || tbOperador == null || tbOperador.byNumero == 0)
                return false;

            // Header fields (warehouse, branch, entity, process, centre) and article fields
            // (description, codes, unit, stock and service flags, average cost) fill the line. No
            // prices are set and nmCalculaPrecos is true. The second reference loses all its
            // spaces and is cut to 20 characters: "AB 12 CD" becomes "AB12CD", a 25-character
            // result keeps its first 20, and a null or empty one becomes "". All three dates take
            // the current time.
            Model.Tempos.LinhaGenerica_Model linha = new Model.Tempos.LinhaGenerica_Model
            {
                byArmazem = documento.byArmazem,
                byFilial = documento.byFilial,
                nuQuantidade = quantidade,
                inArtigo = idArtigo,
                inDocumento_Numero = docNum,
                teDocumento_tipo = docTipo,
                teDescricao = artigo.teDesignacao,
                inEntidade = documento.inEntidade,
                inFuncionario = 0,
                inNumero_Linha = DevolveProximoNumeroLinha(docTipo, docNum, documento.byTipo),
                loGenerico = false,
                loNumero_Serie = artigo.loNumero_Serie,
                loServico_Externo = artigo.loServico_Externo,
                loServico_Interno = artigo.loServico_Interno,
                loStock = artigo.loStock,
                teArtigo_Codigo = artigo.teCodigo,
                teReferencia = artigo.teReferencia,
                teUnidade = artigo.teUnidade,
                teComplementar_Referencia = String.IsNullOrEmpty(artigo.teReferencia_Segunda) ? "" : artigo.teReferencia_Segunda.Replace(" ", "").Length > 20 ? artigo.teReferencia_Segunda.Replace(" ", "").Substring(0, 20) : artigo.teReferencia_Segunda.Replace(" ", ""),
                teComplementar_Marca = artigo.teMarca_Descricao,
                nmCalculaPrecos = true,
                byOperador = tbOperador.byNumero,
                teProcesso = documento.teProcesso,
                inCentro = documento.inCentro,
                moPreco_Medio = (float)artigo.moPreco_Custo_Medio,
                dhData = DateTime.Now,
                dhData_Hora = DateTime.Now,
                dhData_Execucao = DateTime.Now
            };

            // erro is filled through the insert's out parameter. If byTipo is not 0, 1 or 2, no
            // case runs, erro stays empty and the method returns false without adding a line.
            string erro = "";
            switch (documento.byTipo)
            {
                case 0:
                    Model.Zensazo.tbVendas_Linhas_Model linhaVenda = new Model.Zensazo.tbVendas_Linhas_Model(linha);
                    List<Model.Zensazo.tbVendas_Linhas_Model> vendalin = new List<Model.Zensazo.tbVendas_Linhas_Model>() { linhaVenda };

                    // The insert runs first, so the re-read on the next line already includes the
                    // new line when the header totals are recomputed.
                    new Logic.Zensazo.tbVendas_Linhas_Logic().AdicionaLinha(vendalin, out erro);

                    List<Model.Zensazo.tbVendas_Linhas_Model> linhasVendas = new Logic.Zensazo.tbVendas_Linhas_Logic().DevolveRegistos(0, documento.inDocumento_Numero, documento.teDocumento_Tipo, "", "", 0, "");
                    // Header totals are summed over all stored lines and rounded to 2 places.
                    // Descontado is liquid minus VAT, and desconto is gross minus descontado. For
                    // example, gross 110, liquid 123 and VAT 23 give descontado 100 and desconto
                    // 10.
                    documento.moTotal_Iva = Math.Round(linhasVendas.Sum(x => x.moIva_Total_Valor), 2);
                    documento.moTotal_Mercadoria = Math.Round(linhasVendas.Sum(x => x.moPreco_Total_Bruto), 2);
                    documento.moTotal_Liquido = Math.Round(linhasVendas.Sum(x => x.moPreco_Total_Liquido), 2);
                    documento.moTotal_Descontado = Math.Round(linhasVendas.Sum(x => x.moPreco_Total_Liquido) - linhasVendas.Sum(x => x.moIva_Total_Valor), 2);
                    documento.moTotal_Desconto = Math.Round(linhasVendas.Sum(x => x.moPreco_Total_Bruto) - (linhasVendas.Sum(x => x.moPreco_Total_Liquido) - linhasVendas.Sum(x => x.moIva_Total_Valor)), 2);


                    // Writes the recomputed totals back to the header. This happens whatever
                    // message the insert left in erro, because erro is only compared at the end.
                    bool editado2 = new Logic.Zensazo.tbVendas_Cabecalhos_Logic().AlteraRegisto(documento, out string erro2);
                    if (!editado2)
                    {
                        return erro == "Não foi possivél alterar o Cabeçalho do documentos. Erro: " + erro2;
                    }
                    break;
                case 1:
                    Model.Zensazo.tbVendas_Guias_Linhas_Model linhaGuia = new Model.Zensazo.tbVendas_Guias_Linhas_Model(linha);
                    List<Model.Zensazo.tbVendas_Guias_Linhas_Model> vendalin2 = new List<Model.Zensazo.tbVendas_Guias_Linhas_Model>() { linhaGuia };

                    // Same steps as the sales case: insert, re-read, total and update, this time
                    // against the guide line table.
                    new Logic.Zensazo.tbVendas_Guias_Linhas_Logic().AdicionaLinha(vendalin2, out erro);

                    List<Model.Zensazo.tbVendas_Guias_Linhas_Model> linhasGuias = new Logic.Zensazo.tbVendas_Guias_Linhas_Logic().DevolveRegistos(0, documento.inDocumento_Numero, documento.teDocumento_Tipo, "", "", 0);
                    // Same total formulas as the sales case, applied to the guide lines.
                    documento.moTotal_Iva = Math.Round(linhasGuias.Sum(x => x.moIva_Total_Valor), 2);
                    documento.moTotal_Mercadoria = Math.Round(linhasGuias.Sum(x => x.moPreco_Total_Bruto), 2);
                    documento.moTotal_Liquido = Math.Round(linhasGuias.Sum(x => x.moPreco_Total_Liquido), 2);
                    documento.moTotal_Descontado = Math.Round(linhasGuias.Sum(x => x.moPreco_Total_Liquido) - linhasGuias.Sum(x => x.moIva_Total_Valor), 2);
                    documento.moTotal_Desconto = Math.Round(linhasGuias.Sum(x => x.moPreco_Total_Bruto) - (linhasGuias.Sum(x => x.moPreco_Total_Liquido) - linhasGuias.Sum(x => x.moIva_Total_Valor)), 2);


                    bool editado3 = new Logic.Zensazo.tbVendas_Cabecalhos_Logic().AlteraRegisto(documento, out string erro3);
                    if (!editado3)
                    {
                        return erro == "Não foi possivél alterar o Cabeçalho do documentos. Erro: " + erro3;
                    }
                    break;

                case 2:
                    Model.Zensazo.tbVendas_Encomendas_Linhas_Model linhaEncomenda = new Model.Zensazo.tbVendas_Encomendas_Linhas_Model(linha);
                    List<Model.Zensazo.tbVendas_Encomendas_Linhas_Model> vendalin3 = new List<Model.Zensazo.tbVendas_Encomendas_Linhas_Model>() { linhaEncomenda };

                    // Same steps again, this time for the order line table.
                    new Logic.Zensazo.tbVendas_Encomendas_Linhas_Logic().AdicionaLinha(vendalin3, out erro);

                    List<Model.Zensazo.tbVendas_Encomendas_Linhas_Model> linhasEncomendas = new Logic.Zensazo.tbVendas_Encomendas_Linhas_Logic().DevolveRegistos(0, documento.inDocumento_Numero, documento.teDocumento_Tipo, "", "", 0);
                    // Same total formulas, applied to the order lines.
                    documento.moTotal_Iva = Math.Round(linhasEncomendas.Sum(x => x.moIva_Total_Valor), 2);
                    documento.moTotal_Mercadoria = Math.Round(linhasEncomendas.Sum(x => x.moPreco_Total_Bruto), 2);
                    documento.moTotal_Liquido = Math.Round(linhasEncomendas.Sum(x => x.moPreco_Total_Liquido), 2);
                    documento.moTotal_Descontado = Math.Round(linhasEncomendas.Sum(x => x.moPreco_Total_Liquido) - linhasEncomendas.Sum(x => x.moIva_Total_Valor), 2);
                    documento.moTotal_Desconto = Math.Round(linhasEncomendas.Sum(x => x.moPreco_Total_Bruto) - (linhasEncomendas.Sum(x => x.moPreco_Total_Liquido) - linhasEncomendas.Sum(x => x.moIva_Total_Valor)), 2);


                    bool editado4 = new Logic.Zensazo.tbVendas_Cabecalhos_Logic().AlteraRegisto(documento, out string erro4);
                    if (!editado4)
                    {
                        return erro == "Não foi possivél alterar o Cabeçalho do documentos. Erro: " + erro4;
                    }
                    break;
            }


            // Success means the insert reported exactly "OK"; any other message gives false.
            return erro == "OK";
        }

        
        /// <summary>
        /// Adds a free-text line to the document. It uses the generic article whose id is
        /// configured under "Global_ArtigoDiversos", but takes the description, references and
        /// prices from the caller. Unlike AdicionaLinha, the header totals are not recomputed here.
        /// </summary>
        public Boolean AdicionaLinhaDiversos(string docTipo, int docNum, int operador, string designacao, string referencia, string referencia2, float quantidade, decimal precoCompra, decimal descontoCompra, decimal pvpArtigo, decimal descontoArtigo)
        {
            Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic _confLogic = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic();
            Model.Zensazo.tbVendas_Cabecalhos_Model documento = new Logic.Zensazo.tbVendas_Cabecalhos_Logic().DevolveRegistos(new List<int>() { }, false, new List<string>() { docTipo }, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, docNum, "", 0, 0, out int total, "", "", 0, 0, null, null, null, null, null, null, null, null, null, null, null).FirstOrDefault();
            Model.GestocSistema.tbOperadores_Model tbOperador = new Logic.GestocSistema.tbOperadores_Logic().DevolveRegistos("", operador, 0).FirstOrDefault();
            // The article id is read from configuration and parsed with Int32.Parse, which throws
            // if the stored value is not a whole number. This lookup runs before the validation
            // below.
            Model.Zensazo.tbArtigos_Model artigo = new Logic.Zensazo.tbArtigos_Logic().DevolveArtigoGenerico(Int32.Parse(_confLogic.DevolveRegistoUnico("Global_ArtigoDiversos").Valor));
            // Returns false without writing when the header or operator is missing, the operator's
            // number is zero, or designacao or referencia is null or empty.
            if (documento == null || tbOperador == null || tbOperador.byNumero == 0 || String.IsNullOrEmpty(designacao) || String.IsNullOrEmpty(referencia))
                return false;

            // Prices come from the arguments, with the discount given as a percentage. For
            // example, pvp 10, discount 15 and quantity 2 give a unit liquid price of 10 - 1.5 =
            // 8.5, a total liquid of 17 and a total gross of 20. nmCalculaPrecos is false here,
            // the VAT rate is taken from the generic article, and the second reference is stored
            // as passed, without trimming.
            Model.Tempos.LinhaGenerica_Model linha = new Model.Tempos.LinhaGenerica_Model
            {
                byArmazem = documento.byArmazem,
                byFilial = documento.byFilial,
                nuQuantidade = quantidade,
                inArtigo = artigo.inNumero,
                inDocumento_Numero = docNum,
                teDocumento_tipo = docTipo,
                teDescricao = designacao,
                inEntidade = documento.inEntidade,
                inFuncionario = 0,
                inNumero_Linha = DevolveProximoNumeroLinha(docTipo, docNum, documento.byTipo),
                loGenerico = artigo.loGenerico,
                teReferencia = referencia,
                teComplementar_Referencia = referencia2,
                teUnidade = artigo.teUnidade,
                moPreco_Unitario_Bruto = (float)pvpArtigo,
                moPreco_Unitario_Liquido = pvpArtigo - (pvpArtigo * (descontoArtigo / 100)),
                moCompra_Preco = precoCompra,
                nuCompra_Desconto = (float)descontoCompra,
                nuDesconto_Linha_Primeiro_Percentagem = (float)descontoArtigo,
                nmCalculaPrecos = false,
                moPreco_Total_Liquido = (pvpArtigo - (pvpArtigo * (descontoArtigo / 100))) * (decimal)quantidade,
                moPreco_Total_Bruto = pvpArtigo * (decimal)quantidade,           
                byOperador = tbOperador.byNumero,
                teProcesso = documento.teProcesso,
                inCentro = documento.inCentro,
                nuIva_Taxa = (float)artigo.nmTaxaIva,
                dhData = DateTime.Now,
                dhData_Hora = DateTime.Now,
                dhData_Execucao = DateTime.Now
            };

            // As in AdicionaLinha, a byTipo outside 0, 1 and 2 leaves erro empty and the result
            // false.
            string erro = "";
            switch (documento.byTipo)
            {
                case 0:
                    Model.Zensazo.tbVendas_Linhas_Model linhaVenda = new Model.Zensazo.tbVendas_Linhas_Model(linha);
                    List<Model.Zensazo.tbVendas_Linhas_Model> vendalin = new List<Model.Zensazo.tbVendas_Linhas_Model>() { linhaVenda };

                    // Each case only inserts the line; no header update follows.
                    new Logic.Zensazo.tbVendas_Linhas_Logic().AdicionaLinha(vendalin, out erro);
                    break;
                case 1:
                    Model.Zensazo.tbVendas_Guias_Linhas_Model linhaGuia = new Model.Zensazo.tbVendas_Guias_Linhas_Model(linha);
                    List<Model.Zensazo.tbVendas_Guias_Linhas_Model> vendalin2 = new List<Model.Zensazo.tbVendas_Guias_Linhas_Model>() { linhaGuia };

                    new Logic.Zensazo.tbVendas_Guias_Linhas_Logic().AdicionaLinha(vendalin2, out erro);
                    break;

                case 2:
                    Model.Zensazo.tbVendas_Encomendas_Linhas_Model linhaEncomenda = new Model.Zensazo.tbVendas_Encomendas_Linhas_Model(linha);
                    List<Model.Zensazo.tbVendas_Encomendas_Linhas_Model> vendalin3 = new List<Model.Zensazo.tbVendas_Encomendas_Linhas_Model>() { linhaEncomenda };

                    new Logic.Zensazo.tbVendas_Encomendas_Linhas_Logic().AdicionaLinha(vendalin3, out erro);
                    break;
            }


            // True only when the insert reported exactly "OK".
            return erro == "OK";
        }

        /// <summary>
        /// Returns the highest stored inNumero_Linha plus one, read from the table chosen by
        /// nivelDoc (0 sales, 1 guides, 2 orders). Stored numbers 1, 2 and 5 give 6. An empty
        /// document, or an unknown nivelDoc, gives 1.
        /// </summary>
        private int DevolveProximoNumeroLinha(string docTipo, int docNum, int nivelDoc)
        {
            int maxNum;
            switch (nivelDoc)
            {
                case 0:
                    // Casting to int? makes Max return null for an empty list instead of throwing,
                    // and GetValueOrDefault turns that null into 0.
                    maxNum = new Logic.Zensazo.tbVendas_Linhas_Logic().DevolveRegistos(0, docNum, docTipo, "", "", 0, "").Max(x => (int?)x.inNumero_Linha).GetValueOrDefault();
                    break;
                case 1:
                    maxNum = new Logic.Zensazo.tbVendas_Guias_Linhas_Logic().DevolveRegistos(0, docNum, docTipo, "", "", 0).Max(x => (int?)x.inNumero_Linha).GetValueOrDefault();
                    break;
                case 2:
                    maxNum = new Logic.Zensazo.tbVendas_Encomendas_Linhas_Logic().DevolveRegistos(0, docNum, docTipo, "", "", 0).Max(x => (int?)x.inNumero_Linha).GetValueOrDefault();
                    break;
                default:
                    maxNum = 0;
                    break;
            }
            return maxNum + 1;
        }
        public Tempos_Logic()
        {
        }
    }
}
