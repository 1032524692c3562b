/*
 * Builds a payment reference for an order from three configuration entries, returning true only
 * when the flag parses as true, the entity and sub-entity are non-zero integers and the external
 * generator succeeds; entidade always holds the configured value, even on false.
 */
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using System;

namespace Logic.GestocOnline.Data.Protocolos.Classes
{
    public class EntidadeReferenciaLogic: Interfaces.IEntidadeReferenciaLogic
    {
        public bool DevolveReferencia(int idEncomenda, decimal valor, out string referencia, out string entidade) {

            var configuracoes = new Configuracoes_Logic();

            var devolveMB = configuracoes.DevolveRegistoUnico("PortalVendedores_EntidadeReferencia").Valor;
            var subEntidade = configuracoes.DevolveRegistoUnico("PortalVendedores_EntidadeReferencia_SubEntidade").Valor;
            entidade = configuracoes.DevolveRegistoUnico("PortalVendedores_EntidadeReferencia_Entidade").Valor;

            referencia = "";

            // An empty or unparsable flag leaves mb false, so the feature stays off.
            bool.TryParse(devolveMB, out bool mb);

            if (!mb)
                return false;

            if (String.IsNullOrWhiteSpace(entidade) || String.IsNullOrWhiteSpace(subEntidade))
                return false;

            int.TryParse(entidade, out int entidadeTemp);
            int.TryParse(subEntidade, out int subEntidadeTemp);

            // Non-numeric text parses to 0 and is rejected here.
            if(entidadeTemp == 0 || subEntidadeTemp == 0)
                return false;

            try
            {
                // The amount is sent with a comma separator, e.g. 12.5 becomes "12,5".
                referencia = ifmb.Ifmb.GetPaymentRef(entidade, subEntidade, idEncomenda, valor.ToString().Replace('.', ','));
            }
            catch (Exception ex)
            {
                // On failure referencia carries the error text, so callers must check the return
                // value first.
                referencia = (ex.InnerException ?? ex).ToString();
                return false;
            }
            
            return true;
        }   
    }
}
