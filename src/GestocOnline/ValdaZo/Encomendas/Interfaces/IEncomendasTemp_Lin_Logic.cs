/*
 * Contract for the lines of a temporary order header, each addressed by header id and line id.
 */
using Logic.GestocOnline.Model.Encomendas;
using System.Collections.Generic;

namespace Logic.GestocOnline.ValdaZo.Encomendas.Interfaces
{
    interface IEncomendasTemp_Lin_Logic
    {
        List<EncomendasTemp_Lin_Model> DevolveRegistos(int idCabecalho, int?[] numeroLinhas);
        bool NovoRegisto(EncomendasTemp_Lin_Model linha, out string saiMensagem);
        /// <summary>
        /// Price and both discounts are nullable, so callers may leave them out. The implementation
        /// decides how null is handled.
        /// </summary>
        bool AlteraQuantidadeRegisto(int idCabecalho, int idLinha, int quantidade, decimal? preco, decimal? desconto, decimal? segundoDesconto);
        bool RemoveLinha(int idCabecalho, int idLinha);
    }
}
