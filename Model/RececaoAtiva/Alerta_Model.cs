/*
 * Turns a vehicle alert row into a client id, active flag, summary and content.
 */
using Model.Zensazo;

namespace Model.RececaoAtiva
{
    public class Alerta_Model
    {
        public int IdCliente { get; set; }
        public bool Ativo { get; set; }
        public string Resumo { get; set; }
        public string Conteudo { get; set; }

        public Alerta_Model()
        {
        }

        /// <summary>
        /// Copies four columns one to one; a null alerta throws NullReferenceException on the first
        /// access.
        /// </summary>
        public Alerta_Model(tbViaturas_Alertas_Model alerta)
        {
            IdCliente = alerta.inCliente;
            Ativo = alerta.loActivo;
            Resumo = alerta.teResumo;
            Conteudo = alerta.meConteudo;
        }
    }
}
