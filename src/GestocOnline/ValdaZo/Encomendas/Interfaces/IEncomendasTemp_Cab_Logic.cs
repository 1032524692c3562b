/*
 * Contract for a temporary order header that acts as a cart for a user, customer, document type
 * and warehouse. NovoRegisto creates a header and outputs its id. AdicionaCarrinho adds an article
 * line with prices and discounts and outputs the running total and a message. FinalizaEncomenda
 * closes a header using text, requisition, notes, payment reference and shipping values.
 */
using Logic.GestocOnline.Model.Encomendas;
using System.Collections.Generic;

namespace Logic.GestocOnline.ValdaZo.Encomendas.Interfaces
{
    interface IEncomendasTemp_Cab_Logic
    {
        bool AdicionaCarrinho(string utilizador, int idCliente, string tipoDocumento, int idVendedor,
            decimal precoIliquido, decimal precoLiquido, decimal precoCompra, decimal descCompra,
            decimal desconto, int idArmazem, int idArtigo, int quantidade, out decimal total, out string saiMensagemFora,
            bool diversos, string referencia, string descricao, string referencia2);
        List<EncomendasTemp_Cab_Model> DevolveRegistos(int idCabecalho, int idCliente, int idArmazem, string tipoDocumento, string utilizador);
        bool NovoRegisto(string utilizador, int idCliente, string tipoDocumento, int idVendedor, int idArmazem, out int saiId);
        bool FinalizaEncomenda(int idCabecalho, string utilizador, string textoEncomenda, string requisicao, string observacoes, string entidadeRefereciaAtivo, string entidade, string referencia, string valor, decimal valorPortes, int metodoEnvio, decimal ivaPortes, out string saiMensagemFinalizar);
        bool ApagaRegisto(int idCabecalho, out string saiMensagem);
        /// <summary>
        /// Looks up the cart value for a user, customer and document type, and outputs the id of
        /// the header it belongs to.
        /// </summary>
        decimal DevolveValorEncomenda(string utilizador, int idCliente, string tipoDocumento, out int idCabecalho);
    }
}
