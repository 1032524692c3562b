/*
 * Builds a client view from a client row, turning code-plus-description pairs into small postal
 * code and locality objects and the identity card expiry into text.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Model.RececaoAtiva
{
    public class Cliente_Model
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string NIF { get; set; }
        public string Morada { get; set; }
        /// <summary>
        /// The initializers keep CodigoPostal, Localidade and Alertas non-null after the empty
        /// constructor, so callers can read them or add alerts without null checks.
        /// </summary>
        public CodigoPostal_Model CodigoPostal { get; set; } = new CodigoPostal_Model();
        public Localidade_Model Localidade { get; set; } = new Localidade_Model();
        public string Email { get; set; }
        public string SMS { get; set; }
        public string Telefone { get; set; }
        public string Contacto { get; set; }
        public bool AutorizaTransmissaoDados { get; set; }
        public string CartaoCidadao { get; set; }
        public string ValidadeCartaoCidadao { get; set; }
        public List<Alerta_Model> Alertas { get; set; } = new List<Alerta_Model>();

        public Cliente_Model()
        {
        }

        /// <summary>
        /// Alertas is not filled here and stays the empty list from its initializer.
        /// </summary>
        public Cliente_Model(tbClientes_Model cliente)
        {
            Id = cliente.inCodigo;
            Nome = cliente.teNome;
            NIF = cliente.teContribuinte;
            Morada = cliente.teMorada;
            CodigoPostal = new CodigoPostal_Model() { Id = cliente.inCodigo_Postal, Designacao = cliente.nmCodigosPostaisDescricao };
            Localidade = new Localidade_Model() { Id = cliente.inLocalidade, Designacao = cliente.nmLocalidadeDescricao };
            Email = cliente.teMail;
            SMS = cliente.teSMS;
            Telefone = cliente.teTelefone;
            Contacto = cliente.teContacto;
            AutorizaTransmissaoDados = cliente.loAutorizo_Transmissao_Dados;
            CartaoCidadao = cliente.teNumero_Identificacao;
            // A null expiry gives a null string through the ?. operator instead of throwing; a
            // present date becomes year, month and day joined by dashes.
            ValidadeCartaoCidadao = cliente.dhNumero_Identificacao_Data_Validade?.ToString("yyyy-MM-dd");
        }
    }
}
