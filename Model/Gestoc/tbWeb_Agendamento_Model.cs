/*
 * Holds ints Id and IdCliente, a string Matricula, an int Estado, a DateTime and a string
 * Observacoes. The Estado values are not defined here.
 */
using System;

namespace Model.Gestoc
{
    public class tbWeb_Agendamento_Model
    {
        public int Id { get; set; }

        public int IdCliente { get; set; }

        public string Matricula { get; set; }

        public int Estado { get; set; }

        public DateTime Data { get; set; }

        public string Observacoes { get; set; }
    }
}
