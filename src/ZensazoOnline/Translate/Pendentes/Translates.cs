/*
 * Converts data-access rows in the Pendentes area to logic models and back, covering the following
 * types: GuiasPendentes, PendentesClientes, PendentesFornecedores, Pagamentos, Recebimentos and
 * TotaisVendedores. Some data-access types use short prefixed names such as inCliente, teNome,
 * moValor and dhDatEmissao, which are renamed to the logic properties; the other types keep
 * identical names on both sides. Each type has a single-item ToLogicObject and ToDalObject plus a
 * list ToLogicObject built with a foreach loop. All values are copied as read, and no total is
 * computed here.
 */
using System.Collections.Generic;

namespace Logic.ZensazoOnline.Translate.Pendentes
{
    using Model = Logic.GestocOnline.Model;
    /// <summary>
    /// This class has the same name as the Translates class for Encomendas but lives in another
    /// namespace. Importing both namespaces still compiles, because no two of their methods take
    /// the same receiver type.
    /// </summary>
    public static class Translates
    {
        /// <summary>
        /// Renames fourteen fields. For example, total becomes TotalRegistos, inDocNumero becomes
        /// NumeroDocumento, moPendente becomes ValorPendente and ndias becomes Ndias. TotalRegistos
        /// and Ndias are copied from each row, not derived from the list size or from the dates.
        /// </summary>
        public static Model.Pendentes.GuiasPendentes_Model ToLogicObject(this Dal.ZensazoOnline.Model.Pendentes.GuiasPendentes_Model guiaPendenteBd)
        {
            var guiaPendente = new Model.Pendentes.GuiasPendentes_Model
            {
               TotalRegistos = guiaPendenteBd.total,
               IdCliente = guiaPendenteBd.inCliente,
               Acumulado = guiaPendenteBd.acumulado,
               DataEmissao = guiaPendenteBd.dhDatEmissao,
               DataExecucao = guiaPendenteBd.dhData_Execucao,
               DataVencimento = guiaPendenteBd.dhDatVencimento,
               Descricao = guiaPendenteBd.teDescricao,
               DocTipo = guiaPendenteBd.teDocTipo,
               IdEntidade = guiaPendenteBd.inEntidade,
               Ndias = guiaPendenteBd.ndias,
               NumeroDocumento = guiaPendenteBd.inDocNumero,
               Valor = guiaPendenteBd.moValor,
               ValorLiquido = guiaPendenteBd.moLiquido,
               ValorPendente = guiaPendenteBd.moPendente
            };

            return guiaPendente;
        }

        /// <summary>
        /// Reverse renaming of the same fourteen fields, listed in a different order than above.
        /// When a field is added, compare the two initializers by name, since their lines do not
        /// correspond one to one.
        /// </summary>
        public static Dal.ZensazoOnline.Model.Pendentes.GuiasPendentes_Model ToDalObject(this Model.Pendentes.GuiasPendentes_Model guiaPendenteModel)
        {
            var guiaPendente = new Dal.ZensazoOnline.Model.Pendentes.GuiasPendentes_Model
            {
                inCliente = guiaPendenteModel.IdCliente,
                teDescricao = guiaPendenteModel.Descricao,
                total = guiaPendenteModel.TotalRegistos,
                ndias = guiaPendenteModel.Ndias,
                dhData_Execucao = guiaPendenteModel.DataExecucao,
                dhDatEmissao = guiaPendenteModel.DataEmissao,
                acumulado = guiaPendenteModel.Acumulado,
                teDocTipo = guiaPendenteModel.DocTipo,
                dhDatVencimento = guiaPendenteModel.DataVencimento,
                moValor = guiaPendenteModel.Valor,
                moLiquido = guiaPendenteModel.ValorLiquido,
                inEntidade = guiaPendenteModel.IdEntidade,
                moPendente = guiaPendenteModel.ValorPendente,
                inDocNumero = guiaPendenteModel.NumeroDocumento
            };
            
            return guiaPendente;
        }

        /// <summary>
        /// New list with the same order and count as the input; a null list throws
        /// NullReferenceException at the foreach.
        /// </summary>
        public static List<Model.Pendentes.GuiasPendentes_Model> ToLogicObject(this List<Dal.ZensazoOnline.Model.Pendentes.GuiasPendentes_Model> listaGuiaPendenteBd)
        {
            var lista = new List<Model.Pendentes.GuiasPendentes_Model>();
            foreach (var guiaPendenteBd in listaGuiaPendenteBd)
            {
                lista.Add(guiaPendenteBd.ToLogicObject());
            }
            return lista;
        }

        /// <summary>
        /// The seven properties mapped here have the same names on both sides, as in the
        /// Recebimentos converters. TotalPendente and TotalPendenteMes are copied, not derived from
        /// the received amounts.
        /// </summary>
        public static Model.Pendentes.Pagamentos_Model ToLogicObject(this Dal.ZensazoOnline.Model.Pendentes.Pagamentos_Model pagamentoBd)
        {
            var pagamento = new Model.Pendentes.Pagamentos_Model
            {
                ValorPrevisto = pagamentoBd.ValorPrevisto,
                ValorRecebidoAntecipado = pagamentoBd.ValorRecebidoAntecipado,
                TotalPendenteMes = pagamentoBd.TotalPendenteMes,
                ValorTotalRecebido = pagamentoBd.ValorTotalRecebido,
                ValorRecebidoMes = pagamentoBd.ValorRecebidoMes,
                TotalPendente = pagamentoBd.TotalPendente,
                ValorRecebidoAtraso = pagamentoBd.ValorRecebidoAtraso,

            };

            return pagamento;
        }

        /// <summary>
        /// Copies the same seven properties back, so a value set on the logic model, such as
        /// ValorPrevisto, reaches the new data-access object unchanged.
        /// </summary>
        public static Dal.ZensazoOnline.Model.Pendentes.Pagamentos_Model ToDalObject(this Model.Pendentes.Pagamentos_Model pagamentoModel)
        {
            var pagamento = new Dal.ZensazoOnline.Model.Pendentes.Pagamentos_Model
            {
                ValorPrevisto = pagamentoModel.ValorPrevisto,
                ValorRecebidoAntecipado = pagamentoModel.ValorRecebidoAntecipado,
                TotalPendenteMes = pagamentoModel.TotalPendenteMes,
                ValorTotalRecebido = pagamentoModel.ValorTotalRecebido,
                ValorRecebidoMes = pagamentoModel.ValorRecebidoMes,
                TotalPendente = pagamentoModel.TotalPendente,
                ValorRecebidoAtraso = pagamentoModel.ValorRecebidoAtraso,
            };

            return pagamento;
        }

        /// <summary>
        /// Each payment row becomes one model at the same position, and an empty input gives an
        /// empty list.
        /// </summary>
        public static List<Model.Pendentes.Pagamentos_Model> ToLogicObject(this List<Dal.ZensazoOnline.Model.Pendentes.Pagamentos_Model> listaPagamentoBd)
        {
            var lista = new List<Model.Pendentes.Pagamentos_Model>();
            foreach (var pagamentoBd in listaPagamentoBd)
            {
                lista.Add(pagamentoBd.ToLogicObject());
            }
            return lista;
        }

        /// <summary>
        /// inCodigo becomes Id and teNome becomes Nome, while Total keeps its name; only these
        /// three properties are mapped.
        /// </summary>
        public static Model.Pendentes.PendentesClientes_Model ToLogicObject(this Dal.ZensazoOnline.Model.Pendentes.PendentesClientes_Model pendenteClienteBd)
        {
            var pendenteCliente = new Model.Pendentes.PendentesClientes_Model
            {
                Total = pendenteClienteBd.Total,
                Id = pendenteClienteBd.inCodigo,
                Nome = pendenteClienteBd.teNome,
            };

            return pendenteCliente;
        }

        /// <summary>
        /// Id goes back into inCodigo, so a model built from a row produces a row with the same
        /// code.
        /// </summary>
        public static Dal.ZensazoOnline.Model.Pendentes.PendentesClientes_Model ToDalObject(this Model.Pendentes.PendentesClientes_Model pendenteClienteModel)
        {
            var pendenteCliente = new Dal.ZensazoOnline.Model.Pendentes.PendentesClientes_Model
            {
                Total = pendenteClienteModel.Total,
                inCodigo = pendenteClienteModel.Id,
                teNome = pendenteClienteModel.Nome,
            };

            return pendenteCliente;
        }

        /// <summary>
        /// Same order and count as the input; a null list throws at the foreach.
        /// </summary>
        public static List<Model.Pendentes.PendentesClientes_Model> ToLogicObject(this List<Dal.ZensazoOnline.Model.Pendentes.PendentesClientes_Model> listaPendenteClienteBd)
        {
            var lista = new List<Model.Pendentes.PendentesClientes_Model>();
            foreach (var pendenteClienteBd in listaPendenteClienteBd)
            {
                lista.Add(pendenteClienteBd.ToLogicObject());
            }
            return lista;
        }

        /// <summary>
        /// Same three-field shape as the customer version but on the supplier types. These are
        /// separate methods, so a change to one does not apply to the other.
        /// </summary>
        public static Model.Pendentes.PendentesFornecedores_Model ToLogicObject(this Dal.ZensazoOnline.Model.Pendentes.PendentesFornecedores_Model pendenteFornecedorBd)
        {
            var pendenteFornecedor = new Model.Pendentes.PendentesFornecedores_Model
            {
                Total = pendenteFornecedorBd.Total,
                Id = pendenteFornecedorBd.inCodigo,
                Nome = pendenteFornecedorBd.teNome,
            };

            return pendenteFornecedor;
        }

        /// <summary>
        /// Id is written back to inCodigo and Nome to teNome; Total is copied under its own name.
        /// </summary>
        public static Dal.ZensazoOnline.Model.Pendentes.PendentesFornecedores_Model ToDalObject(this Model.Pendentes.PendentesFornecedores_Model pendenteFornecedorModel)
        {
            var pendenteFornecedor = new Dal.ZensazoOnline.Model.Pendentes.PendentesFornecedores_Model
            {
                Total = pendenteFornecedorModel.Total,
                inCodigo = pendenteFornecedorModel.Id,
                teNome = pendenteFornecedorModel.Nome,
            };

            return pendenteFornecedor;
        }

        /// <summary>
        /// Same order and count as the input.
        /// </summary>
        public static List<Model.Pendentes.PendentesFornecedores_Model> ToLogicObject(this List<Dal.ZensazoOnline.Model.Pendentes.PendentesFornecedores_Model> listaPendenteFornecedorBd)
        {
            var lista = new List<Model.Pendentes.PendentesFornecedores_Model>();
            foreach (var pendenteFornecedorBd in listaPendenteFornecedorBd)
            {
                lista.Add(pendenteFornecedorBd.ToLogicObject());
            }
            return lista;
        }

        /// <summary>
        /// Same seven fields as the payment mapping, applied to the receipt types.
        /// </summary>
        public static Model.Pendentes.Recebimentos_Model ToLogicObject(this Dal.ZensazoOnline.Model.Pendentes.Recebimentos_Model recebimentoBd)
        {
            var recebimento = new Model.Pendentes.Recebimentos_Model
            {
                ValorPrevisto = recebimentoBd.ValorPrevisto,
                ValorRecebidoAntecipado = recebimentoBd.ValorRecebidoAntecipado,
                TotalPendenteMes = recebimentoBd.TotalPendenteMes,
                ValorTotalRecebido = recebimentoBd.ValorTotalRecebido,
                ValorRecebidoMes = recebimentoBd.ValorRecebidoMes,
                TotalPendente = recebimentoBd.TotalPendente,
                ValorRecebidoAtraso = recebimentoBd.ValorRecebidoAtraso,
            };

            return recebimento;
        }

        /// <summary>
        /// Reverse of the receipt mapping over the same seven properties.
        /// </summary>
        public static Dal.ZensazoOnline.Model.Pendentes.Recebimentos_Model ToDalObject(this Model.Pendentes.Recebimentos_Model recebimentoModel)
        {
            var recebimento = new Dal.ZensazoOnline.Model.Pendentes.Recebimentos_Model
            {
                ValorPrevisto = recebimentoModel.ValorPrevisto,
                ValorRecebidoAntecipado = recebimentoModel.ValorRecebidoAntecipado,
                TotalPendenteMes = recebimentoModel.TotalPendenteMes,
                ValorTotalRecebido = recebimentoModel.ValorTotalRecebido,
                ValorRecebidoMes = recebimentoModel.ValorRecebidoMes,
                TotalPendente = recebimentoModel.TotalPendente,
                ValorRecebidoAtraso = recebimentoModel.ValorRecebidoAtraso
            };

            return recebimento;
        }

        /// <summary>
        /// Each receipt row becomes one model at the same position.
        /// </summary>
        public static List<Model.Pendentes.Recebimentos_Model> ToLogicObject(this List<Dal.ZensazoOnline.Model.Pendentes.Recebimentos_Model> listaRecebimentoBd)
        {
            var lista = new List<Model.Pendentes.Recebimentos_Model>();
            foreach (var recebimentoBd in listaRecebimentoBd)
            {
                lista.Add(recebimentoBd.ToLogicObject());
            }
            return lista;
        }

        /// <summary>
        /// Copies six seller figures: three overall and three with the Mes suffix. VendasComIva and
        /// VendasSemIva are both taken from the row, and neither is derived from the other here.
        /// </summary>
        public static Model.Pendentes.TotaisVendedores_Model ToLogicObject(this Dal.ZensazoOnline.Model.Pendentes.TotaisVendedores_Model totaisVendedorBd)
        {
            var totaisVendedor = new Model.Pendentes.TotaisVendedores_Model
            {
                ValorRecebido = totaisVendedorBd.ValorRecebido,
                VendasComIva = totaisVendedorBd.VendasComIva,
                VendasSemIva = totaisVendedorBd.VendasSemIva,
                ValorRecebidoMes = totaisVendedorBd.ValorRecebidoMes,
                VendasComIvaMes = totaisVendedorBd.VendasComIvaMes,
                VendasSemIvaMes = totaisVendedorBd.VendasSemIvaMes
            };

            return totaisVendedor;
        }

        /// <summary>
        /// Reverse of the seller mapping over the same six properties.
        /// </summary>
        public static Dal.ZensazoOnline.Model.Pendentes.TotaisVendedores_Model ToDalObject(this Model.Pendentes.TotaisVendedores_Model totaisVendedorModel)
        {
            var totaisVendedor = new Dal.ZensazoOnline.Model.Pendentes.TotaisVendedores_Model
            {
                ValorRecebido = totaisVendedorModel.ValorRecebido,
                VendasComIva = totaisVendedorModel.VendasComIva,
                VendasSemIva = totaisVendedorModel.VendasSemIva,
                ValorRecebidoMes = totaisVendedorModel.ValorRecebidoMes,
                VendasComIvaMes = totaisVendedorModel.VendasComIvaMes,
                VendasSemIvaMes = totaisVendedorModel.VendasSemIvaMes,
            };

            return totaisVendedor;
        }

        /// <summary>
        /// Same order and count as the input, and an empty input gives an empty list.
        /// </summary>
        public static List<Model.Pendentes.TotaisVendedores_Model> ToLogicObject(this List<Dal.ZensazoOnline.Model.Pendentes.TotaisVendedores_Model> listaTotaisVendedorBd)
        {
            var lista = new List<Model.Pendentes.TotaisVendedores_Model>();
            foreach (var totaisVendedorBd in listaTotaisVendedorBd)
            {
                lista.Add(totaisVendedorBd.ToLogicObject());
            }
            return lista;
        }

    }
}
