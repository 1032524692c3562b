/*
 * Holds one budget request of a client for a vehicle plate, with description, date, state id and
 * creating user.
 */
using System;
using System.Collections.Generic;

namespace Model.PortalOficinasV2
{
    public class OrcamentosModel
    {
        public int Id { get; set; }

        public int IdCliente { get; set; }

        public string Matricula { get; set; }

        public string Descricao { get; set; }

        public DateTime Data { get; set; }

        public int IdEstado { get; set; }

        public string UtilizadorCriacao { get; set; }
    }
}
