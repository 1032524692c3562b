/*
 * Converts temporary order headers and order lines between data-access and logic models. Headers
 * and lines go through separate overloads, and translating a header does not touch any lines. Each
 * line carries IdEncomendasTemp_Cab and each header carries Id, and both are copied as-is. Every
 * property keeps the same name on both sides and is assigned with no transformation, so
 * ToLogicObject followed by ToDalObject keeps the value of every mapped property. The list
 * overloads call the single-item ones in a foreach loop.
 */
using Logic.GestocOnline.Model.Encomendas;
using System.Collections.Generic;

namespace Logic.ZensazoOnline.Translate.Encomendas
{
    /// <summary>
    /// Extension methods here are found only where Logic.ZensazoOnline.Translate.Encomendas is
    /// imported, and the overload is chosen by the receiver's static type. As a result, a header
    /// list and a line list each reach their own ToLogicObject.
    /// </summary>
    public static class Translates
    {
        /// <summary>
        /// Copies twelve header fields into a new logic object. Nome, Morada, CodigoPostal,
        /// LocalidadePostal and Nif are taken from the row, not looked up through IdCliente, so
        /// they reflect whatever the stored header holds.
        /// </summary>
        public static EncomendasTemp_Cab_Model ToLogicObject(this Dal.ZensazoOnline.Model.Encomendas.tbEncomendasTemp_Cab_Model encomendaBd)
        {
            var encomendaModel = new EncomendasTemp_Cab_Model
            {
                Id = encomendaBd.Id,
                Utilizador = encomendaBd.Utilizador,
                IdVendedor = encomendaBd.IdVendedor,
                IdCliente = encomendaBd.IdCliente,
                LocalidadePostal = encomendaBd.LocalidadePostal,
                Morada = encomendaBd.Morada,
                CodigoPostal = encomendaBd.CodigoPostal,
                Nome = encomendaBd.Nome,
                TipoDocumento = encomendaBd.TipoDocumento,
                Nif = encomendaBd.Nif,
                IdTipo=encomendaBd.IdTipo,
                IdArmazem=encomendaBd.IdArmazem
            };

            return encomendaModel;
        }

        /// <summary>
        /// Reverse mapping of the same twelve fields. Id is passed on unchanged, including a
        /// default value; nothing here assigns a new one.
        /// </summary>
        public static Dal.ZensazoOnline.Model.Encomendas.tbEncomendasTemp_Cab_Model ToDalObject(this EncomendasTemp_Cab_Model encomendaModel)
        {
            var encomendaBd = new Dal.ZensazoOnline.Model.Encomendas.tbEncomendasTemp_Cab_Model
            {
                Id = encomendaModel.Id,
                Utilizador = encomendaModel.Utilizador,
                IdVendedor = encomendaModel.IdVendedor,
                IdCliente = encomendaModel.IdCliente,
                LocalidadePostal = encomendaModel.LocalidadePostal,
                Morada = encomendaModel.Morada,
                CodigoPostal = encomendaModel.CodigoPostal,
                Nome = encomendaModel.Nome,
                TipoDocumento = encomendaModel.TipoDocumento,
                Nif = encomendaModel.Nif,
                IdTipo = encomendaModel.IdTipo,
                IdArmazem = encomendaModel.IdArmazem
            };

            return encomendaBd;
        }

        /// <summary>
        /// Builds a new list in input order, so three rows give three models at the same positions
        /// and an empty input gives an empty list. A null input makes the foreach throw
        /// NullReferenceException.
        /// </summary>
        public static List<EncomendasTemp_Cab_Model> ToLogicObject(this List<Dal.ZensazoOnline.Model.Encomendas.tbEncomendasTemp_Cab_Model> listaEncomendaBd)
        {
            var listaEncomendasEncomendas = new List<EncomendasTemp_Cab_Model>();
            foreach (var encomendaBd in listaEncomendaBd)
            {
                listaEncomendasEncomendas.Add(encomendaBd.ToLogicObject());
            }
            return listaEncomendasEncomendas;
        }

        /// <summary>
        /// Copies 44 line fields. Amounts such as TotalLiquido, TotalIva, TotalDescontos and the
        /// TotalDsc fields are copied, not recomputed, so they agree with Quantidade, PrecoUni and
        /// the Dsc fields only if the source row already did. For example, a line read with
        /// Quantidade 2 and TotalLiquido 20 still shows 20 after Quantidade is changed on the
        /// model, because this method does no arithmetic.
        /// </summary>
        public static EncomendasTemp_Lin_Model ToLogicObject(this Dal.ZensazoOnline.Model.Encomendas.tbEncomendasTemp_Lin_Model encomendaLinhaBd)
        {
            var encomendaLinhaModel = new EncomendasTemp_Lin_Model
            {
                Referencia = encomendaLinhaBd.Referencia,
                Designacao = encomendaLinhaBd.Designacao,
                DscCliente = encomendaLinhaBd.DscCliente,
                DscPrimeiro = encomendaLinhaBd.DscPrimeiro,
                DscQuarto = encomendaLinhaBd.DscQuarto,
                DscQuinto = encomendaLinhaBd.DscQuinto,
                DscSegundo = encomendaLinhaBd.DscSegundo,
                DscTerceiro = encomendaLinhaBd.DscTerceiro,
                IdArmazem = encomendaLinhaBd.IdArmazem,
                IdEncomendasTemp_Cab = encomendaLinhaBd.IdEncomendasTemp_Cab,
                IdLinha = encomendaLinhaBd.IdLinha,
                IdProduto = encomendaLinhaBd.IdProduto,
                IdProdutoAssociado = encomendaLinhaBd.IdProdutoAssociado,
                Matricula = encomendaLinhaBd.Matricula,
                PercentagemDescontosLin = encomendaLinhaBd.PercentagemDescontosLin,
                PercentagemDescontosTot = encomendaLinhaBd.PercentagemDescontosTot,
                PrecoUni = encomendaLinhaBd.PrecoUni,
                PrecoUniComIva = encomendaLinhaBd.PrecoUniComIva,
                PrecoUniDescontado = encomendaLinhaBd.PrecoUniDescontado,
                Quantidade = encomendaLinhaBd.Quantidade,
                TaxaIva = encomendaLinhaBd.TaxaIva,
                Total = encomendaLinhaBd.Total,
                TotalDescontos = encomendaLinhaBd.TotalDescontos,
                TotalDscCliente = encomendaLinhaBd.TotalDscCliente,
                TotalDscClienteUni = encomendaLinhaBd.TotalDscClienteUni,
                TotalDscQuarto = encomendaLinhaBd.TotalDscQuarto,
                TotalDscQuartoUni = encomendaLinhaBd.TotalDscQuartoUni,
                TotalDscQuinto = encomendaLinhaBd.TotalDscQuinto,
                TotalDscQuintoUni = encomendaLinhaBd.TotalDscQuintoUni,
                TotalDscSegundo = encomendaLinhaBd.TotalDscSegundo,
                TotalDscSegundoUni = encomendaLinhaBd.TotalDscSegundoUni,
                TotalDscTerceiro = encomendaLinhaBd.TotalDscTerceiro,
                TotalDscTerceiroUni = encomendaLinhaBd.TotalDscTerceiroUni,
                TotalIliquido = encomendaLinhaBd.TotalIliquido,
                TotalIva = encomendaLinhaBd.TotalIva,
                TotalIvaUn = encomendaLinhaBd.TotalIvaUn,
                TotalLiquido = encomendaLinhaBd.TotalLiquido,
                TotalPrimeiroDsc = encomendaLinhaBd.TotalPrimeiroDsc,
                TotalPrimeiroDscUni = encomendaLinhaBd.TotalPrimeiroDscUni,
                Peso = encomendaLinhaBd.Peso,
                Referencia2 = encomendaLinhaBd.Referencia2,
                Diversos = encomendaLinhaBd.Diversos,
                PrecoCompra = encomendaLinhaBd.PrecoCompra,
                DescCompra = encomendaLinhaBd.DescCompra

            };

            return encomendaLinhaModel;
        }

        /// <summary>
        /// Mirror of the line mapping above, over the same 44 fields, including PrecoCompra and
        /// DescCompra. When adding a property, update both initializers, or the value is lost in
        /// the direction that lacks it.
        /// </summary>
        public static Dal.ZensazoOnline.Model.Encomendas.tbEncomendasTemp_Lin_Model ToDalObject(this EncomendasTemp_Lin_Model encomendaLinhaModel)
        {
            var encomendaLinhaBd = new Dal.ZensazoOnline.Model.Encomendas.tbEncomendasTemp_Lin_Model
            {
                Referencia = encomendaLinhaModel.Referencia,
                Designacao = encomendaLinhaModel.Designacao,
                DscCliente = encomendaLinhaModel.DscCliente,
                DscPrimeiro = encomendaLinhaModel.DscPrimeiro,
                DscQuarto = encomendaLinhaModel.DscQuarto,
                DscQuinto = encomendaLinhaModel.DscQuinto,
                DscSegundo = encomendaLinhaModel.DscSegundo,
                DscTerceiro = encomendaLinhaModel.DscTerceiro,
                IdArmazem = encomendaLinhaModel.IdArmazem,
                IdEncomendasTemp_Cab = encomendaLinhaModel.IdEncomendasTemp_Cab,
                IdLinha = encomendaLinhaModel.IdLinha,
                IdProduto = encomendaLinhaModel.IdProduto,
                IdProdutoAssociado = encomendaLinhaModel.IdProdutoAssociado,
                Matricula = encomendaLinhaModel.Matricula,
                PercentagemDescontosLin = encomendaLinhaModel.PercentagemDescontosLin,
                PercentagemDescontosTot = encomendaLinhaModel.PercentagemDescontosTot,
                PrecoUni = encomendaLinhaModel.PrecoUni,
                PrecoUniComIva = encomendaLinhaModel.PrecoUniComIva,
                PrecoUniDescontado = encomendaLinhaModel.PrecoUniDescontado,
                Quantidade = encomendaLinhaModel.Quantidade,
                TaxaIva = encomendaLinhaModel.TaxaIva,
                Total = encomendaLinhaModel.Total,
                TotalDescontos = encomendaLinhaModel.TotalDescontos,
                TotalDscCliente = encomendaLinhaModel.TotalDscCliente,
                TotalDscClienteUni = encomendaLinhaModel.TotalDscClienteUni,
                TotalDscQuarto = encomendaLinhaModel.TotalDscQuarto,
                TotalDscQuartoUni = encomendaLinhaModel.TotalDscQuartoUni,
                TotalDscQuinto = encomendaLinhaModel.TotalDscQuinto,
                TotalDscQuintoUni = encomendaLinhaModel.TotalDscQuintoUni,
                TotalDscSegundo = encomendaLinhaModel.TotalDscSegundo,
                TotalDscSegundoUni = encomendaLinhaModel.TotalDscSegundoUni,
                TotalDscTerceiro = encomendaLinhaModel.TotalDscTerceiro,
                TotalDscTerceiroUni = encomendaLinhaModel.TotalDscTerceiroUni,
                TotalIliquido = encomendaLinhaModel.TotalIliquido,
                TotalIva = encomendaLinhaModel.TotalIva,
                TotalIvaUn = encomendaLinhaModel.TotalIvaUn,
                TotalLiquido = encomendaLinhaModel.TotalLiquido,
                TotalPrimeiroDsc = encomendaLinhaModel.TotalPrimeiroDsc,
                TotalPrimeiroDscUni = encomendaLinhaModel.TotalPrimeiroDscUni,
                Peso = encomendaLinhaModel.Peso,
                Referencia2 = encomendaLinhaModel.Referencia2,
                Diversos = encomendaLinhaModel.Diversos,
                PrecoCompra = encomendaLinhaModel.PrecoCompra,
                DescCompra = encomendaLinhaModel.DescCompra,
            };

            return encomendaLinhaBd;
        }

        /// <summary>
        /// Same loop pattern as the header list. Each line keeps its position, so any ordering of
        /// the input, for instance by IdLinha, carries over to the result.
        /// </summary>
        public static List<EncomendasTemp_Lin_Model> ToLogicObject(this List<Dal.ZensazoOnline.Model.Encomendas.tbEncomendasTemp_Lin_Model> listaLinhasEncomendaBd)
        {
            var listaEncomendasEncomendas = new List<EncomendasTemp_Lin_Model>();
            foreach (var encomendaLinhaBd in listaLinhasEncomendaBd)
            {
                listaEncomendasEncomendas.Add(encomendaLinhaBd.ToLogicObject());
            }
            return listaEncomendasEncomendas;
        }
    }
}
