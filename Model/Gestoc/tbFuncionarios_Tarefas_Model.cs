/*
 * Holds eight settable values. It can be built empty or from an AgendaTarefa_Model, and the second
 * constructor copies that model's eight matching properties one by one.
 */
using System;
using Model.Agenda;

namespace Model.Gestoc
{
    public class tbFuncionarios_Tarefas_Model
    {
        public tbFuncionarios_Tarefas_Model()
        {
        }

        /// <summary>
        /// Reads tarefa without a null check, so a null argument throws NullReferenceException. A
        /// property added to this class stays at its default unless it is also copied here.
        /// </summary>
        public tbFuncionarios_Tarefas_Model(AgendaTarefa_Model tarefa)
        {
            inCodigo = tarefa.inCodigo;
            inFuncionario = tarefa.inFuncionario;
            teDocumento_Tipo = tarefa.teDocumento_Tipo;
            inDocumento_Numero = tarefa.inDocumento_Numero;
            dhData_Inicio = tarefa.dhData_Inicio;
            dhData_Fim = tarefa.dhData_Fim;
            teDescricao = tarefa.teDescricao;
            inGrupo = tarefa.inGrupo;
        }

        public int inCodigo { get; set; }

        public int inFuncionario { get; set; }

        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public DateTime dhData_Inicio { get; set; }

        public DateTime dhData_Fim { get; set; }

        public string teDescricao { get; set; }

        public int inGrupo { get; set; }
    }
}
