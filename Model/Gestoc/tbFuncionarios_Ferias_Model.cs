/*
 * Holds an int key, an int inFuncionario, two DateTime values, two bools and a string. Nothing
 * here orders dhInicio before dhFim, and loAprovado and loRejeitado can both be set.
 */
using System;

namespace Model.Gestoc
{
    public class tbFuncionarios_Ferias_Model
    {
        public int inCodigo { get; set; }

        public int inFuncionario { get; set; }

        public DateTime dhInicio { get; set; }

        public DateTime dhFim { get; set; }

        public bool loAprovado { get; set; }

        public bool loRejeitado { get; set; }

        public string teObservacoes { get; set; }
    }
}
