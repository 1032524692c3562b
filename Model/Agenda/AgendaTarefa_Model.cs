/*
 * One scheduled task: code, employee id and name, the type and number of its document, start and
 * end times, description, group and vehicle plate.
 */
using System;

namespace Model.Agenda
{
    public class AgendaTarefa_Model
    {
        public int inCodigo { get; set; }

        public int inFuncionario { get; set; }

        public string teFuncionario { get; set; }

        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public DateTime dhData_Inicio { get; set; }

        public DateTime dhData_Fim { get; set; }

        public string teDescricao { get; set; }

        public int inGrupo { get; set; }

        public string teMatricula { get; set; }
    }
}
