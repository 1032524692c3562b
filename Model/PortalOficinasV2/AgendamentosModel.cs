/*
 * Holds one booking of a client's vehicle by plate: state id, booked date and time, notes and the
 * creating user.
 */
using System;
using System.Collections.Generic;

namespace Model.PortalOficinasV2
{
    public class AgendamentosModel
    {
        public int Id { get; set; }

        public int IdCliente { get; set; }

        public string Matricula { get; set; }

        public int IdEstado { get; set; }

        public DateTime Data { get; set; }

        public string Observacoes { get; set; }

        public string UtilizadorCriacao { get; set; }
    }
}
