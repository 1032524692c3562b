/*
 * Holds one portal user account: login, linked client id, tax number given at registration, email,
 * name, access keys, address and phone details, gender, and flags for active, confirmed and
 * validated.
 */
using System;
using System.Collections.Generic;

namespace Model.PortalOficinasV2
{
    public class UtilizadoresModel
    {
        public string Utilizador { get; set; }

        public int IdCliente { get; set; }

        public string NifRegisto { get; set; }

        public string Email { get; set; }

        public string Nome { get; set; }

        public string SenhaAcesso { get; set; }

        public string ChaveDesbloqueio { get; set; }

        public string Chave { get; set; }

        public string Morada { get; set; }

        public string CodigoPostal { get; set; }

        public string Localidade { get; set; }

        public string Telemovel { get; set; }

        public string Genero { get; set; }

        /// <summary>
        /// The three flags are independent bools; nothing here ties one to another.
        /// </summary>
        public bool Ativo { get; set; }

        public bool ContaConfirmada { get; set; }

        public bool Validado { get; set; }
    }
}
