/*
 * Holds one message to a client about a document, with its text and date, read and accepted flags,
 * and a broadcast flag with its key.
 */
using System;
using System.Collections.Generic;

namespace Model.PortalOficinasV2
{
    public class MensagensModel
    {
        public int Id { get; set; }

        public int IdCliente { get; set; }

        public string TipoDocumento { get; set; }

        public int NumeroDocumento { get; set; }

        public string Mensagem { get; set; }

        public DateTime Data { get; set; }

        public bool Lida { get; set; }

        public bool Aceite { get; set; }

        public bool BroadCast { get; set; }

        public string ChaveBroadCast { get; set; }
    }
}
