/*
 * Client row that is built empty or converted from a RececaoAtiva.Cliente_Model. The converting
 * constructor fills only identity, address and contact members. inGrupo, byVendedor, nuDesconto,
 * the limit members, loInativo, loAlterado and the nmAcumulado totals keep their defaults (0,
 * false or null), so a caller that needs them must set them afterwards.
 */
using System;

namespace Model.Zensazo
{
    public class tbClientes_Model
    {
        public tbClientes_Model()
        {
        }

        /// <summary>
        /// The client typed at the reception (Documento_Logic.AdicionaCliente).
        /// </summary>
        public tbClientes_Model(RececaoAtiva.Cliente_Model cliente)
        {
            // inCodigo is copied straight from Id; no new number is assigned here.
            inCodigo = cliente.Id;
            teNome = cliente.Nome;
            teContribuinte = cliente.NIF;
            teMorada = cliente.Morada;
            // Only the Id of CodigoPostal and Localidade is kept, and a null object becomes 0
            // through ?. and ??. nmCodigosPostaisDescricao and nmLocalidadeDescricao are not
            // filled and stay null.
            inCodigo_Postal = cliente.CodigoPostal?.Id ?? 0;
            inLocalidade = cliente.Localidade?.Id ?? 0;
            teTelefone = cliente.Telefone;
            teContacto = cliente.Contacto;
            teSMS = cliente.SMS;
            teMail = cliente.Email;
            loAutorizo_Transmissao_Dados = cliente.AutorizaTransmissaoDados;
            teNumero_Identificacao = cliente.CartaoCidadao;
            // TryParse reads the text with the current culture, so the same string can parse
            // differently on another machine. A null, empty or unparseable value leaves the
            // property null instead of throwing.
            if (DateTime.TryParse(cliente.ValidadeCartaoCidadao, out DateTime validade))
                dhNumero_Identificacao_Data_Validade = validade;
        }

        public int inCodigo { get; set; }

        public string teNome { get; set; }

        public string teContribuinte { get; set; }

        public string teMorada { get; set; }

        public int inCodigo_Postal { get; set; }

        public int inLocalidade { get; set; }

        public string nmCodigosPostaisDescricao { get; set; }

        public string nmLocalidadeDescricao { get; set; }

        public string teTelefone { get; set; }

        public string teContacto { get; set; }

        public string teSMS { get; set; }

        public string teMail { get; set; }

        public int inGrupo { get; set; }

        public int byVendedor { get; set; }

        public string teCategoria { get; set; }

        public int byPreco { get; set; }

        public int byExpedicao { get; set; }

        public decimal nuDesconto { get; set; }

        public decimal moLimite_Dinheiro { get; set; }

        public int inLimite_Dias { get; set; }

        public bool loValor_Liquido { get; set; }

        public bool loMercado_Nacional { get; set; }

        public bool loAutorizo_Transmissao_Dados { get; set; }

        public string teNumero_Identificacao { get; set; }

        public DateTime? dhNumero_Identificacao_Data_Validade { get; set; }

        public bool loInativo { get; set; }

        public bool loAlterado { get; set; }

        public decimal nmAcumuladoFa { get; set; }

        public decimal nmAcumuladoFr { get; set; }

        public decimal nmAcumuladoGuias { get; set; }
    }
}
