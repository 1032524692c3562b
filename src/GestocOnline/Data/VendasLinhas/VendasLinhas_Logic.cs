/*
 * Builds the display lines of one sales document, given its number and type. It first looks up the
 * document header, and only when exactly one header matches does its byTipo field decide which
 * line source to read: sales lines, guia lines or encomenda lines. Lines whose first discount
 * percentage is exactly 0.01 are left out. Each remaining line is copied into a
 * VendasLinhas_Model. Every logic object is created per call on the shared connection string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Logic.Zensazo;
using Logic.GestocOnline.Data.VendasLinhas.Interfaces;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.GestocOnline.Model.Artigos;
using Model.Zensazo;

namespace Logic.GestocOnline.Data.VendasLinhas
{
    public class VendasLinhas_Logic:IVendasLinhas_Logic
    {
        private readonly Configuracoes_Logic configuracoesLogic = new Configuracoes_Logic();

        /// <summary>
        /// This connection string is passed to every header and line logic object created in
        /// DevolveLinhasDocumento.
        /// </summary>
        string con = "";
        public VendasLinhas_Logic()
        {
            // Without an argument, the connection comes from the Global_ConnectionGestoc setting.
            this.con = configuracoesLogic.DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
        }
        public VendasLinhas_Logic(string con )
        {
            this.con = con;
        }

        /// <summary>
        /// Returns an empty list, never null, when the header is missing, is ambiguous or has an
        /// unhandled byTipo.
        /// </summary>
        public List<VendasLinhas_Model> DevolveLinhasDocumento(int numeroDocumento, string tipoDocumento)
        {
            List<VendasLinhas_Model> linhasRetorno = new List<VendasLinhas_Model>();
            tbVendas_Cabecalhos_Logic tbVendasCabecalhosLogic = new tbVendas_Cabecalhos_Logic(con);
            int numeroRegistos;
            // Only the document type, as a one-item list, and the document number are given as
            // filters; every other argument is an empty list, false, DateTime.MinValue, zero, an
            // empty string or null, and the row count from numeroRegistos is not used.
            List<tbVendas_Cabecalhos_Model> cabecalho = tbVendasCabecalhosLogic.DevolveRegistos(new List<int>(), false, new List<string> { tipoDocumento }, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, numeroDocumento, string.Empty, 0, 0, out numeroRegistos, string.Empty, string.Empty, 0, 0, null, null, null, string.Empty, null, string.Empty, string.Empty, null, null, string.Empty, string.Empty);
            // If no header or more than one header matches, the method goes straight to the empty
            // result below.
            if (cabecalho.Count == 1)
            {
                var cabecalhoDocumento = cabecalho.First();
                // byTipo picks the line table: 0 reads tbVendas_Linhas_Logic, 1 reads
                // tbVendas_Guias_Linhas_Logic and 2 reads tbVendas_Encomendas_Linhas_Logic.
                if (cabecalhoDocumento.byTipo == 0)
                {
                    tbVendas_Linhas_Logic tbVendasLinhasLogic = new tbVendas_Linhas_Logic(con);
                    // A line with a first discount percentage of exactly 0.01 is dropped, while
                    // lines with 0 or 0.02 are kept.
                    var linhas = tbVendasLinhasLogic.DevolveRegistos(0, numeroDocumento, tipoDocumento, string.Empty, string.Empty, 0, string.Empty).Where(x => x.nuDesconto_Linha_Primeiro_Percentagem != 0.01m);
                    foreach (var linha in linhas)
                    {
                        // ReferenciaSegunda is blank when the supplier reference equals
                        // nmReferenciaSegunda and holds the supplier reference otherwise; for
                        // example, "A1" against "A1" gives "", and "A1" against "B2" gives "A1".
                        linhasRetorno.Add(new VendasLinhas_Model
                        {
                            Codigo = linha.inCodigo,
                            NumeroLinha = linha.inNumero_Linha,
                            Designacao = linha.teDescricao,
                            Referencia = linha.teReferencia,
                            Quantidade = (decimal)linha.nuQuantidade,
                            PrecoUnitario = linha.moPreco_Unitario_Bruto,
                            Total = linha.moPreco_Total_Descontado,
                            Desc = linha.nuDesconto_Linha_Percentagem,
                            PrecoLiquido = linha.moPreco_Unitario_Descontado,
                            DescricaoMarca = linha.nmDescricaoMarca,
                            LocalizacaoArtigo = linha.nmLocalizacaoArtigo,
                            DescProposto = (decimal)linha.nuDesconto_Linha_Proposta_Percentagem,
                            ReferenciaSegunda = linha.teReferencia_Fornecedor == linha.nmReferenciaSegunda ? "" : linha.teReferencia_Fornecedor
                        });
                    }

                }
                else if (cabecalhoDocumento.byTipo == 1)
                {
                    tbVendas_Guias_Linhas_Logic tbVendasGuiasLinhasLogic = new tbVendas_Guias_Linhas_Logic(con);
                    // The guia line query takes one argument fewer than the sales line query but
                    // applies the same 0.01 filter.
                    var linhas = tbVendasGuiasLinhasLogic.DevolveRegistos(0, numeroDocumento, tipoDocumento, string.Empty, string.Empty, 0).Where(x => x.nuDesconto_Linha_Primeiro_Percentagem != 0.01m);
                    foreach (var linha in linhas)
                    {
                        // This mapping matches the sales-line mapping, except that the gross unit
                        // price is cast to decimal here.
                        linhasRetorno.Add(new VendasLinhas_Model
                        {
                            Codigo = linha.inCodigo,
                            NumeroLinha = linha.inNumero_Linha,
                            Designacao = linha.teDescricao,
                            Referencia = linha.teReferencia,
                            Quantidade = (decimal)linha.nuQuantidade,
                            PrecoUnitario = (decimal)linha.moPreco_Unitario_Bruto,
                            Total = linha.moPreco_Total_Descontado,
                            Desc = linha.nuDesconto_Linha_Percentagem,
                            PrecoLiquido = linha.moPreco_Unitario_Descontado,
                            DescricaoMarca = linha.nmDescricaoMarca,
                            LocalizacaoArtigo = linha.nmLocalizacaoArtigo,
                            DescProposto = (decimal)linha.nuDesconto_Linha_Proposta_Percentagem,
                            ReferenciaSegunda = linha.teReferencia_Fornecedor == linha.nmReferenciaSegunda ? "" : linha.teReferencia_Fornecedor
                        });
                    }
                }
                else if (cabecalhoDocumento.byTipo == 2)
                {
                    tbVendas_Encomendas_Linhas_Logic tbVendasEncomendasLinhasLogic = new tbVendas_Encomendas_Linhas_Logic(con);
                    // Encomenda lines are read with the same arguments and the same 0.01 filter as
                    // guia lines.
                    var linhas = tbVendasEncomendasLinhasLogic.DevolveRegistos(0, numeroDocumento, tipoDocumento, string.Empty, string.Empty, 0).Where(x => x.nuDesconto_Linha_Primeiro_Percentagem != 0.01m);
                    foreach (var linha in linhas)
                    {
                        linhasRetorno.Add(new VendasLinhas_Model
                        {
                            Codigo = linha.inCodigo,
                            NumeroLinha = linha.inNumero_Linha,
                            Designacao = linha.teDescricao,
                            Referencia = linha.teReferencia,
                            Quantidade = (decimal)linha.nuQuantidade,
                            PrecoUnitario = linha.moPreco_Unitario_Bruto,
                            Total = linha.moPreco_Total_Descontado,
                            Desc = linha.nuDesconto_Linha_Percentagem,
                            PrecoLiquido = linha.moPreco_Unitario_Descontado,
                            DescricaoMarca = linha.nmDescricaoMarca,
                            LocalizacaoArtigo = linha.nmLocalizacaoArtigo,
                            DescProposto = (decimal)linha.nuDesconto_Linha_Proposta_Percentagem,
                            ReferenciaSegunda = linha.teReferencia_Fornecedor == linha.nmReferenciaSegunda ? "" : linha.teReferencia_Fornecedor
                        });
                    }
                }
                else
                {
                    // Any byTipo other than 0, 1 or 2 produces an empty list, even though a header
                    // was found.
                    return new List<VendasLinhas_Model>();
                }
                // This may still be empty if every line was dropped by the 0.01 filter.
                return linhasRetorno;
            }
            else
            {
                return new List<VendasLinhas_Model>();
            }
        }
    }
}
