using System.Collections.Generic;

namespace Logic.ZensazoOnline.Translate.Pendentes
{
    using Model = Logic.GestocOnline.Model;
    /// <summary>
    /// Extension methods that copy outstanding-balance records field by field between the storage
    /// models and the business models. Each type has a ToLogicObject and a ToDalObject with the
    /// same field pairs, so a value passes unchanged through ToDalObject(ToLogicObject(x)). A field
    /// added to either model has to be added to both methods, or it is silently dropped in that
    /// direction.
    /// </summary>
    public static class Translates
    {
        /// <summary>
        /// A null argument throws NullReferenceException on the first property read, because
        /// nothing checks for null. The storage names differ from the business names (total becomes
        /// TotalRegistos, inDocNumero becomes NumeroDocumento, moPendente becomes ValorPendente),
        /// so renaming one side means finding its pair by meaning rather than by name.
        /// </summary>
        public static Model.Pendentes.GuiasPendentes_Model ToLogicObject(this Dal.ZensazoOnline.Model.Pendentes.GuiasPendentes_Model artigoBd)
        {
            var artigo = new Model.Pendentes.GuiasPendentes_Model
            {
               TotalRegistos = artigoBd.total,
               IdCliente = artigoBd.inCliente,
               Acumulado = artigoBd.acumulado,
               DataEmissao = artigoBd.dhDatEmissao,
               DataExecucao = artigoBd.dhData_Execucao,
               DataVencimento = artigoBd.dhDatVencimento,
               Descricao = artigoBd.teDescricao,
               DocTipo = artigoBd.teDocTipo,
               IdEntidade = artigoBd.inEntidade,
               Ndias = artigoBd.ndias,
               NumeroDocumento = artigoBd.inDocNumero,
               Valor = artigoBd.moValor,
               ValorLiquido = artigoBd.moLiquido,
               ValorPendente = artigoBd.moPendente
            };

            return artigo;
        }

        /// <summary>
        /// This is the exact inverse of the ToLogicObject above. Every pair here must match that
        /// method, or a record read and then written back will change.
        /// </summary>
        public static Dal.ZensazoOnline.Model.Pendentes.GuiasPendentes_Model ToDalObject(this Model.Pendentes.GuiasPendentes_Model artigoModel)
        {
            var artigo = new Dal.ZensazoOnline.Model.Pendentes.GuiasPendentes_Model
            {
                inCliente = artigoModel.IdCliente,
                teDescricao = artigoModel.Descricao,
                total = artigoModel.TotalRegistos,
                ndias = artigoModel.Ndias,
                dhData_Execucao = artigoModel.DataExecucao,
                dhDatEmissao = artigoModel.DataEmissao,
                acumulado = artigoModel.Acumulado,
                teDocTipo = artigoModel.DocTipo,
                dhDatVencimento = artigoModel.DataVencimento,
                moValor = artigoModel.Valor,
                moLiquido = artigoModel.ValorLiquido,
                inEntidade = artigoModel.IdEntidade,
                moPendente = artigoModel.ValorPendente,
                inDocNumero = artigoModel.NumeroDocumento
            };
            
            return artigo;
        }

        /// <summary>
        /// This returns a new list in the same order as the input, one element for each input
        /// element. An empty list gives an empty list. A null list, or a null element, throws
        /// instead of being skipped.
        /// </summary>
        public static List<Model.Pendentes.GuiasPendentes_Model> ToLogicObject(this List<Dal.ZensazoOnline.Model.Pendentes.GuiasPendentes_Model> listaArtigoBd)
        {
            var listaArtigosEncomendas = new List<Model.Pendentes.GuiasPendentes_Model>();
            foreach (var artigoBd in listaArtigoBd)
            {
                listaArtigosEncomendas.Add(artigoBd.ToLogicObject());
            }
            return listaArtigosEncomendas;
        }

        /// <summary>
        /// The storage and business models carry the same seven totals under identical names.
        /// Values are copied as they are, with no recalculation between the monthly and overall
        /// figures.
        /// </summary>
        public static Model.Pendentes.Pagamentos_Model ToLogicObject(this Dal.ZensazoOnline.Model.Pendentes.Pagamentos_Model artigoBd)
        {
            var artigo = new Model.Pendentes.Pagamentos_Model
            {
                ValorPrevisto = artigoBd.ValorPrevisto,
                ValorRecebidoAntecipado = artigoBd.ValorRecebidoAntecipado,
                TotalPendenteMes = artigoBd.TotalPendenteMes,
                ValorTotalRecebido = artigoBd.ValorTotalRecebido,
                ValorRecebidoMes = artigoBd.ValorRecebidoMes,
                TotalPendente = artigoBd.TotalPendente,
                ValorRecebidoAtraso = artigoBd.ValorRecebidoAtraso,

            };

            return artigo;
        }

        /// <summary>
        /// This mirrors the Pagamentos ToLogicObject. Any total added there must be added here as
        /// well, or it is lost when writing back.
        /// </summary>
        public static Dal.ZensazoOnline.Model.Pendentes.Pagamentos_Model ToDalObject(this Model.Pendentes.Pagamentos_Model artigoModel)
        {
            var artigo = new Dal.ZensazoOnline.Model.Pendentes.Pagamentos_Model
            {
                ValorPrevisto = artigoModel.ValorPrevisto,
                ValorRecebidoAntecipado = artigoModel.ValorRecebidoAntecipado,
                TotalPendenteMes = artigoModel.TotalPendenteMes,
                ValorTotalRecebido = artigoModel.ValorTotalRecebido,
                ValorRecebidoMes = artigoModel.ValorRecebidoMes,
                TotalPendente = artigoModel.TotalPendente,
                ValorRecebidoAtraso = artigoModel.ValorRecebidoAtraso,
            };

            return artigo;
        }

        /// <summary>
        /// Order and count are preserved. A null list or a null element throws, and an empty input
        /// gives an empty list.
        /// </summary>
        public static List<Model.Pendentes.Pagamentos_Model> ToLogicObject(this List<Dal.ZensazoOnline.Model.Pendentes.Pagamentos_Model> listaArtigoBd)
        {
            var listaArtigosEncomendas = new List<Model.Pendentes.Pagamentos_Model>();
            foreach (var artigoBd in listaArtigoBd)
            {
                listaArtigosEncomendas.Add(artigoBd.ToLogicObject());
            }
            return listaArtigosEncomendas;
        }

        /// <summary>
        /// inCodigo maps to Id and teNome maps to Nome. Total keeps its name on both sides.
        /// </summary>
        public static Model.Pendentes.PendentesClientes_Model ToLogicObject(this Dal.ZensazoOnline.Model.Pendentes.PendentesClientes_Model artigoBd)
        {
            var artigo = new Model.Pendentes.PendentesClientes_Model
            {
                Total = artigoBd.Total,
                Id = artigoBd.inCodigo,
                Nome = artigoBd.teNome,
            };

            return artigo;
        }

        /// <summary>
        /// This is the inverse of the customer mapping above. Id goes back into inCodigo, so the
        /// two must stay paired.
        /// </summary>
        public static Dal.ZensazoOnline.Model.Pendentes.PendentesClientes_Model ToDalObject(this Model.Pendentes.PendentesClientes_Model artigoModel)
        {
            var artigo = new Dal.ZensazoOnline.Model.Pendentes.PendentesClientes_Model
            {
                Total = artigoModel.Total,
                inCodigo = artigoModel.Id,
                teNome = artigoModel.Nome,
            };

            return artigo;
        }

        /// <summary>
        /// This is a one-to-one copy in input order. Null input throws, and empty input gives an
        /// empty list.
        /// </summary>
        public static List<Model.Pendentes.PendentesClientes_Model> ToLogicObject(this List<Dal.ZensazoOnline.Model.Pendentes.PendentesClientes_Model> listaArtigoBd)
        {
            var listaArtigosEncomendas = new List<Model.Pendentes.PendentesClientes_Model>();
            foreach (var artigoBd in listaArtigoBd)
            {
                listaArtigosEncomendas.Add(artigoBd.ToLogicObject());
            }
            return listaArtigosEncomendas;
        }

        /// <summary>
        /// This has the same shape as the customer balance mapping, but it is kept as a separate
        /// overload because the supplier models are distinct types. The overload is chosen by
        /// parameter type.
        /// </summary>
        public static Model.Pendentes.PendentesFornecedores_Model ToLogicObject(this Dal.ZensazoOnline.Model.Pendentes.PendentesFornecedores_Model artigoBd)
        {
            var artigo = new Model.Pendentes.PendentesFornecedores_Model
            {
                Total = artigoBd.Total,
                Id = artigoBd.inCodigo,
                Nome = artigoBd.teNome,
            };

            return artigo;
        }

        /// <summary>
        /// This is the inverse of the supplier mapping. Id goes back into inCodigo.
        /// </summary>
        public static Dal.ZensazoOnline.Model.Pendentes.PendentesFornecedores_Model ToDalObject(this Model.Pendentes.PendentesFornecedores_Model artigoModel)
        {
            var artigo = new Dal.ZensazoOnline.Model.Pendentes.PendentesFornecedores_Model
            {
                Total = artigoModel.Total,
                inCodigo = artigoModel.Id,
                teNome = artigoModel.Nome,
            };

            return artigo;
        }

        /// <summary>
        /// This is a one-to-one copy in input order. Null input throws, and empty input gives an
        /// empty list.
        /// </summary>
        public static List<Model.Pendentes.PendentesFornecedores_Model> ToLogicObject(this List<Dal.ZensazoOnline.Model.Pendentes.PendentesFornecedores_Model> listaArtigoBd)
        {
            var listaArtigosEncomendas = new List<Model.Pendentes.PendentesFornecedores_Model>();
            foreach (var artigoBd in listaArtigoBd)
            {
                listaArtigosEncomendas.Add(artigoBd.ToLogicObject());
            }
            return listaArtigosEncomendas;
        }

        /// <summary>
        /// The receipts model has the same seven fields as Pagamentos. The two are still mapped
        /// separately, so a change to one does not carry over to the other.
        /// </summary>
        public static Model.Pendentes.Recebimentos_Model ToLogicObject(this Dal.ZensazoOnline.Model.Pendentes.Recebimentos_Model artigoBd)
        {
            var artigo = new Model.Pendentes.Recebimentos_Model
            {
                ValorPrevisto = artigoBd.ValorPrevisto,
                ValorRecebidoAntecipado = artigoBd.ValorRecebidoAntecipado,
                TotalPendenteMes = artigoBd.TotalPendenteMes,
                ValorTotalRecebido = artigoBd.ValorTotalRecebido,
                ValorRecebidoMes = artigoBd.ValorRecebidoMes,
                TotalPendente = artigoBd.TotalPendente,
                ValorRecebidoAtraso = artigoBd.ValorRecebidoAtraso,
            };

            return artigo;
        }

        /// <summary>
        /// This is the inverse of the receipts mapping above, field for field.
        /// </summary>
        public static Dal.ZensazoOnline.Model.Pendentes.Recebimentos_Model ToDalObject(this Model.Pendentes.Recebimentos_Model artigoModel)
        {
            var artigo = new Dal.ZensazoOnline.Model.Pendentes.Recebimentos_Model
            {
                ValorPrevisto = artigoModel.ValorPrevisto,
                ValorRecebidoAntecipado = artigoModel.ValorRecebidoAntecipado,
                TotalPendenteMes = artigoModel.TotalPendenteMes,
                ValorTotalRecebido = artigoModel.ValorTotalRecebido,
                ValorRecebidoMes = artigoModel.ValorRecebidoMes,
                TotalPendente = artigoModel.TotalPendente,
                ValorRecebidoAtraso = artigoModel.ValorRecebidoAtraso
            };

            return artigo;
        }

        /// <summary>
        /// This is a one-to-one copy in input order. Null input throws, and empty input gives an
        /// empty list.
        /// </summary>
        public static List<Model.Pendentes.Recebimentos_Model> ToLogicObject(this List<Dal.ZensazoOnline.Model.Pendentes.Recebimentos_Model> listaArtigoBd)
        {
            var listaArtigosEncomendas = new List<Model.Pendentes.Recebimentos_Model>();
            foreach (var artigoBd in listaArtigoBd)
            {
                listaArtigosEncomendas.Add(artigoBd.ToLogicObject());
            }
            return listaArtigosEncomendas;
        }

        /// <summary>
        /// This copies the seller totals with VAT and without VAT, overall and for the month. No
        /// figure is derived here, so any VAT arithmetic happens before or after this call.
        /// </summary>
        public static Model.Pendentes.TotaisVendedores_Model ToLogicObject(this Dal.ZensazoOnline.Model.Pendentes.TotaisVendedores_Model artigoBd)
        {
            var artigo = new Model.Pendentes.TotaisVendedores_Model
            {
                ValorRecebido = artigoBd.ValorRecebido,
                VendasComIva = artigoBd.VendasComIva,
                VendasSemIva = artigoBd.VendasSemIva,
                ValorRecebidoMes = artigoBd.ValorRecebidoMes,
                VendasComIvaMes = artigoBd.VendasComIvaMes,
                VendasSemIvaMes = artigoBd.VendasSemIvaMes
            };

            return artigo;
        }

        /// <summary>
        /// This is the inverse of the seller totals mapping. The six pairs must match the method
        /// above.
        /// </summary>
        public static Dal.ZensazoOnline.Model.Pendentes.TotaisVendedores_Model ToDalObject(this Model.Pendentes.TotaisVendedores_Model artigoModel)
        {
            var artigo = new Dal.ZensazoOnline.Model.Pendentes.TotaisVendedores_Model
            {
                ValorRecebido = artigoModel.ValorRecebido,
                VendasComIva = artigoModel.VendasComIva,
                VendasSemIva = artigoModel.VendasSemIva,
                ValorRecebidoMes = artigoModel.ValorRecebidoMes,
                VendasComIvaMes = artigoModel.VendasComIvaMes,
                VendasSemIvaMes = artigoModel.VendasSemIvaMes,
            };

            return artigo;
        }

        /// <summary>
        /// This is a one-to-one copy in input order. Null input throws, and empty input gives an
        /// empty list.
        /// </summary>
        public static List<Model.Pendentes.TotaisVendedores_Model> ToLogicObject(this List<Dal.ZensazoOnline.Model.Pendentes.TotaisVendedores_Model> listaArtigoBd)
        {
            var listaArtigosEncomendas = new List<Model.Pendentes.TotaisVendedores_Model>();
            foreach (var artigoBd in listaArtigoBd)
            {
                listaArtigosEncomendas.Add(artigoBd.ToLogicObject());
            }
            return listaArtigosEncomendas;
        }

    }
}
