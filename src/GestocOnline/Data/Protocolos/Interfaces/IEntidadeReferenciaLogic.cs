/*
 * Given an order id and an amount, outputs a reference and an entity and returns success.
 */
namespace Logic.GestocOnline.Data.Protocolos.Interfaces
{
    interface IEntidadeReferenciaLogic
    {
        bool DevolveReferencia(int idEncomenda, decimal valor, out string referencia, out string entidade);
    }
}
