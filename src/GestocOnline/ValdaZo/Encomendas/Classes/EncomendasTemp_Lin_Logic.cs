/*
 * Manages the lines of a temporary order for one header id, on the connection from the
 * Global_ConnectionGestocOnline setting. Lines are read with the tbEncomendasTemp_Lin.sql query
 * file, added, removed, or changed through AlteraQuantidadeRegisto. That method reloads the line
 * and the article weight, recalculates its prices, discounts, VAT and totals, and writes it back.
 * Writes count as successful only when the data layer returns true and the message "OK".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Dal.GestocOnline.Data.Encomendas.Classes;
using Logic.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.GestocOnline.ValdaZo.Encomendas.Interfaces;
using Logic.GestocOnline.Model.Encomendas;
using Logic.ZensazoOnline.Translate.Encomendas;

namespace Logic.GestocOnline.ValdaZo.Encomendas.Classes
{
    public class EncomendasTemp_Lin_Logic:IEncomendasTemp_Lin_Logic
    {
        private readonly tbEncomendasTemp_Lin_Dal tbEncomendasTempLinhasDal = new tbEncomendasTemp_Lin_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestocOnline").Valor);
        /// <summary>
        /// This is resolved from HttpContext.Current at construction, so instances must be created
        /// inside a web request.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath(@"~/Querys/Gestoc_Online/");
        public List<EncomendasTemp_Lin_Model> DevolveRegistos(int idCabecalho, int?[] numeroLinhas)
        {
            var queryFile = pastaFicheirosSql + "tbEncomendasTemp_Lin.sql";
            // numeroLinhas limits which lines of the header are returned; AlteraQuantidadeRegisto
            // passes a single id.
            return Translates.ToLogicObject(tbEncomendasTempLinhasDal.DevolveRegistos(idCabecalho, numeroLinhas, queryFile));
        }

        public bool NovoRegisto(EncomendasTemp_Lin_Model linha, out string saiMensagem)
        {
            return tbEncomendasTempLinhasDal.NovaLinha(Translates.ToDalObject(linha), out saiMensagem);
        }

        /// <summary>
        /// With a price above zero, the unit prices are rebuilt from preco and both discounts;
        /// otherwise the stored unit prices are kept and only the quantity-based totals change.
        /// </summary>
        public bool AlteraQuantidadeRegisto(int idCabecalho, int idLinha, int quantidade, decimal? preco, decimal? desconto, decimal? segundoDesconto)
        {
            string saiMensagem;
            int?[] linhaId = new int?[] { idLinha };
            // A quantity of zero or less deletes the line instead of updating it.
            if (quantidade < 1)
                return RemoveLinha(idCabecalho, idLinha);
            // First throws when the line does not exist, so idLinha must belong to idCabecalho.
            var linha = DevolveRegistos(idCabecalho, linhaId).First();
            tbArtigos_Logic tbArtigos_Logic = new tbArtigos_Logic();
            var numeroRegistos = 0;
            var peso = 0f;
            // The line's product must exist in the articles, because nuPeso is read straight from
            // the first match.
            peso = tbArtigos_Logic.DevolveRegistos(linha.IdProduto, string.Empty, null, null, null, null, null, null, null, null, "", "", "", null, null, null, null, null, "", null, null, null, string.Empty, true, null, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null, out numeroRegistos).FirstOrDefault().nuPeso;
            if (preco.GetValueOrDefault() > 0)
            {
                linha.Quantidade = quantidade;
                // The two discounts stack: with 10 and 5, constDesconto1 is 90, constDesconto2 is
                // 90 - 4.5 = 85.5 and constDesconto is 14.5, so a price of 100 becomes 85.5.
                var constDesconto1 = 100 - desconto.GetValueOrDefault();
                var constDesconto2 = constDesconto1 - (constDesconto1 * segundoDesconto.GetValueOrDefault() / 100);
                var constDesconto = 100 -  constDesconto2;
                var precoComDesconto = preco.GetValueOrDefault() - (preco.GetValueOrDefault() * (constDesconto / 100));
                linha.PrecoUni = preco.GetValueOrDefault();
                linha.PrecoUniDescontado = precoComDesconto;
                // Adds VAT to the discounted price: at a TaxaIva of 23, 85.5 becomes 105.165.
                linha.PrecoUniComIva = precoComDesconto + (precoComDesconto * (linha.TaxaIva / 100));
                linha.DscPrimeiro = desconto.GetValueOrDefault();
                linha.DscSegundo = segundoDesconto.GetValueOrDefault();
                linha.TotalIvaUn = (precoComDesconto * (linha.TaxaIva / 100));
                // Each single-discount figure, here and in the next three lines, applies that
                // discount alone to the gross price; with 100 and a second discount of 5,
                // TotalDscSegundoUni is 95, not 85.5 × 0.95.
                linha.TotalPrimeiroDscUni = ((preco.GetValueOrDefault()) - (preco.GetValueOrDefault() * (desconto.GetValueOrDefault()/100)));
                linha.TotalPrimeiroDsc = (((preco.GetValueOrDefault()) - (preco.GetValueOrDefault() * (desconto.GetValueOrDefault()/100))) *quantidade);
                linha.TotalDscSegundoUni = (preco.GetValueOrDefault() - (preco.GetValueOrDefault() * (segundoDesconto.GetValueOrDefault()/100)));
                linha.TotalDscSegundo = ((preco.GetValueOrDefault() - (preco.GetValueOrDefault() * (segundoDesconto.GetValueOrDefault()/100)))* quantidade);
                // Using the example above with quantity 2, the discounts total (100 - 85.5) × 2 =
                // 29.
                linha.TotalDescontos = (preco.GetValueOrDefault() - precoComDesconto)* quantidade;
                linha.TotalIliquido = (preco.GetValueOrDefault()*quantidade);
                linha.TotalLiquido = precoComDesconto*quantidade;
                linha.TotalIva = (precoComDesconto*quantidade)*(linha.TaxaIva/100);
                // Continuing the example, the net total is 171 and the VAT is 39.33, giving a
                // Total of 210.33.
                linha.Total = (precoComDesconto * quantidade )  + ( (precoComDesconto * quantidade ) * (linha.TaxaIva / 100));
                // The article weight is a float, converted to decimal and multiplied by the
                // quantity.
                linha.Peso = (decimal)peso * quantidade;
            }
            else
            {
                linha.Quantidade = quantidade;
                // In this branch TotalPrimeiroDsc gets the whole unit discount, and the per-unit
                // and second-discount fields are left as they were.
                linha.TotalPrimeiroDsc = (linha.PrecoUni-linha.PrecoUniDescontado) * quantidade;
                linha.TotalDescontos = (linha.PrecoUni - linha.PrecoUniDescontado ) * quantidade;
                linha.TotalIliquido = (linha.PrecoUni *quantidade);
                linha.TotalLiquido = linha.PrecoUniDescontado * quantidade;
                linha.TotalIva = (linha.PrecoUniDescontado * quantidade )* (linha.TaxaIva / 100);
                linha.Total = (linha.PrecoUniDescontado * quantidade ) + ( (linha.PrecoUniDescontado * quantidade ) * (linha.TaxaIva / 100));
                linha.Peso = (decimal)peso * quantidade;
            }
            // Both checks are needed: a true result with a message other than "OK" still counts as
            // failure.
            if (!tbEncomendasTempLinhasDal.AlteraLinha(Translates.ToDalObject(linha), out saiMensagem) || saiMensagem != "OK")
                return false;
            return true;
        }

        public bool RemoveLinha(int idCabecalho, int idLinha)
        {
            string saiMensagem;
            // Removal follows the same rule: a true result counts as success only with the message
            // "OK".
            if (!tbEncomendasTempLinhasDal.RemoveLinha(idCabecalho, idLinha ,out saiMensagem) || saiMensagem != "OK")
                return false;
            return true;
        }

    }
}
