/*
 * Turns sales document lines and article records into the line, service and part models used by
 * the Vhc layer. DevolveLinha finds the document header first and uses its byTipo value to pick
 * which line table to read. The service and part methods query the article logic and copy its
 * fields into their models, one model per article returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Logic.Zensazo;
using Model.Zensazo;
using Model.Vhc;


namespace Logic.Vhc
{
    public class VendasLinhas_Logic
    {
        public List<VendasLinhas_Model> DevolveLinha(string tipoDocumento, int documento, string referencia, int cliente)
        {
            List<VendasLinhas_Model> ret = new List<VendasLinhas_Model>();
            tbVendas_Cabecalhos_Logic vCabLogic = new tbVendas_Cabecalhos_Logic();
            // Only tipoDocumento and documento are given real values here. All the other filters
            // are passed as MinValue, empty, zero or null, and the regTotais count is not used.
            List<tbVendas_Cabecalhos_Model> cabecalhos = vCabLogic.DevolveRegistos(new List<int>(), false, new List<string>() {tipoDocumento}, DateTime.MinValue, DateTime.MinValue,
                DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, documento, string.Empty,0, 0,out int regTotais,string.Empty, string.Empty,0,0, null, null, null, null, null, null, null, null, null, null, null);


            // Lines are read only when exactly one header matches. No match, or more than one,
            // returns an empty list.
            if (cabecalhos.Count == 1)
            {
                tbVendas_Cabecalhos_Model cabecalho = cabecalhos.First();
                // byTipo picks the line table: 0 reads proposal lines, 1 reads guia lines, and 2
                // reads order lines. Each branch copies the same four fields, with moTotalLiquido
                // taken from moPreco_Total_Liquido. Any other byTipo value gives an empty list.
                if (cabecalho.byTipo == 0)
                {
                    //Proposta
                    tbVendas_Linhas_Logic vLinhasLogic = new tbVendas_Linhas_Logic();
                    // The line query filters by document number, document type, reference and
                    // client.
                    List<tbVendas_Linhas_Model> vLinhas = vLinhasLogic.DevolveRegistos(0, documento, tipoDocumento,referencia, string.Empty, cliente, string.Empty);

                    foreach (tbVendas_Linhas_Model linha in vLinhas)
                    {
                        ret.Add(new VendasLinhas_Model
                        {
                            teDescricao = linha.teDescricao,
                            inArtigo = linha.inArtigo,
                            teReferencia = linha.teReferencia,
                            moTotalLiquido = linha.moPreco_Total_Liquido
                        });
                    }
                }

                else if (cabecalho.byTipo == 1)
                {
                    //guia
                    tbVendas_Guias_Linhas_Logic vGuasLogic = new tbVendas_Guias_Linhas_Logic();
                    List<tbVendas_Guias_Linhas_Model> gLinhas = vGuasLogic.DevolveRegistos(0, documento, tipoDocumento, referencia, string.Empty, cliente );
                    foreach (tbVendas_Guias_Linhas_Model linha in gLinhas)
                    {
                        ret.Add(new VendasLinhas_Model
                        {
                            teDescricao = linha.teDescricao,
                            inArtigo = linha.inArtigo,
                            teReferencia = linha.teReferencia,
                            moTotalLiquido = linha.moPreco_Total_Liquido
                        });
                    }
                }
                else if (cabecalho.byTipo == 2)
                {
                    //encomenda
                    tbVendas_Encomendas_Linhas_Logic vEncLogic = new tbVendas_Encomendas_Linhas_Logic();
                    List<tbVendas_Encomendas_Linhas_Model> eLinhas = vEncLogic.DevolveRegistos(0, documento, tipoDocumento, referencia, string.Empty, cliente );
                    foreach (tbVendas_Encomendas_Linhas_Model linha in eLinhas)
                    {
                        ret.Add(new VendasLinhas_Model
                        {
                            teDescricao = linha.teDescricao,
                            inArtigo = linha.inArtigo,
                            teReferencia = linha.teReferencia,
                            moTotalLiquido = linha.moPreco_Total_Liquido
                        });
                    }

                }
                else
                {
                    return new List<VendasLinhas_Model>();
                }

                return ret;
            }

            return new List<VendasLinhas_Model>();
        }

        public List<VendasLinhasServicos_Model> DevolveLinhasServicos(string tipoDocumento, int documento)
        {
            List<VendasLinhasServicos_Model> retorno = new List<VendasLinhasServicos_Model>();
            tbArtigos_Logic artLogic = new tbArtigos_Logic();
            List<tbArtigos_Model> artigos = artLogic.DevolveRegistos(0, "", false, true, false, false, false, null, null, null, string.Empty, string.Empty, string.Empty, null, null, 1, false, 50, string.Empty, false, false, null, string.Empty, true, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, out int totalRegistos);        

            // Each article becomes one service line. The reference becomes DMSLabourCode and real
            // stock becomes quantity. The sale price fills both timeamount and Priceinctax, and
            // the float cast keeps only about seven significant digits.
            foreach (tbArtigos_Model art in artigos)
            {
                retorno.Add(new  VendasLinhasServicos_Model
                {
                    DMSLabourCode = art.teReferencia,
                    quantity = art.nuStock_Real,
                    timeamount = (float) art.moPreco_Venda,
                    Priceinctax  = art.moPreco_Venda,
                    description = art.teDesignacao

                });
            }

            return retorno;
        }

        public List<VendasLinhasPecas_Model> DevolveLinhasPecas(string tipoDocumento, int documento, string partId, string partNo, string partDesc)
        {
            int numero = 0;
            // TryParse leaves numero at 0 when partId is null or not a whole number, for example
            // "12A".
            int.TryParse(partId, out numero);
            List<VendasLinhasPecas_Model> retorno = new List<VendasLinhasPecas_Model>();
            tbArtigos_Logic artLogic = new tbArtigos_Logic();
            // Passes the parsed id, partNo and partDesc into the article query together with fixed
            // arguments.
            List<tbArtigos_Model> artigos = artLogic.DevolveRegistos(numero, partNo, false, false, false, false, false, null, null, null, string.Empty, string.Empty, string.Empty, null, false, 1, false, 50, string.Empty, false, true, null, partDesc, true, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, out int totalRegistos);

            foreach (tbArtigos_Model art in artigos)
            {
                retorno.Add(new VendasLinhasPecas_Model
                {
                    PartId = art.inNumero,
                    PartNo = art.teReferencia,
                    PartDesc = art.teDesignacao,
                    PartPrice = decimal.Parse(art.moPreco_Venda.ToString()),
                    Discount = decimal.Zero,
                    FittedPrice = decimal.Parse(art.moPreco_Venda.ToString()),
                    OriginalPrice = decimal.Parse(art.moPreco_Venda.ToString()),
                    Quantity = art.nuStock_Real
                });
            }

            return retorno;
        }

    }
}
