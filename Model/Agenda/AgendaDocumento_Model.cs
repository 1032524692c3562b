/*
 * A vehicle document as shown in the agenda: type, number and branch, the vehicle's plate, make,
 * model and mileage, a summary and the work to do, entry, exit and promised delivery dates, a
 * numeric state with its description, and the client's contact and address details.
 */
using System;

namespace Model.Agenda
{
    public class AgendaDocumento_Model
    {
        public string DocTipo { get; set; }

        public int DocNum { get; set; }

        public int Filial { get; set; }

        public string Matricula { get; set; }

        public string Marca { get; set; }

        public string Modelo { get; set; }

        public string Resumo { get; set; }

        public string TrabalhosEfectuar { get; set; }

        /// <summary>
        /// Mileage is kept as text, not as a number.
        /// </summary>
        public string Quilometros { get; set; }

        /// <summary>
        /// These dates are not nullable, so a date left unset reads as DateTime.MinValue.
        /// </summary>
        public DateTime DataEntrada { get; set; }

        public DateTime DataSaida { get; set; }

        public DateTime DataPrevistaEntrega { get; set; }

        public int Estado { get; set; }

        public string EstadoDsc { get; set; }

        public int IdEntidade { get; set; }

        public int IdCliente { get; set; }

        public string Nome { get; set; }

        public string Morada { get; set; }

        public string Contribuinte { get; set; }

        public string Email { get; set; }

        public string Telemovel { get; set; }

        public string Telefone { get; set; }

        public string Contacto { get; set; }

        public string Localidade { get; set; }

        public string CodigoPostal { get; set; }
    }
}
