/*
 * Carries the same document, vehicle and client details as AgendaDocumento_Model, plus the list of
 * agenda tasks that belong to the document.
 */
using System;
using System.Collections.Generic;

namespace Model.Agenda
{
    public class AgendaResumoTarefasDocumento_Model
    {
        /// <summary>
        /// The class does not create this list, so it stays null until it is assigned.
        /// </summary>
        public List<AgendaTarefa_Model> Tarefas { get; set; }

        public string DocTipo { get; set; }

        public int DocNum { get; set; }

        public string Matricula { get; set; }

        public string Marca { get; set; }

        public string Modelo { get; set; }

        /// <summary>
        /// Takes the place of Resumo in AgendaDocumento_Model.
        /// </summary>
        public string ResumoServicosEfetuar { get; set; }

        public string TrabalhosEfectuar { get; set; }

        public string Quilometros { get; set; }

        public DateTime DataEntrada { get; set; }

        public DateTime DataSaida { get; set; }

        public DateTime DataPrevistaEntrega { get; set; }

        /// <summary>
        /// Here the state text is in Estado and its number in IdEstado, the reverse of
        /// AgendaDocumento_Model; there is also no Filial field.
        /// </summary>
        public string Estado { get; set; }

        public int IdEstado { get; set; }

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
