/*
 * Holds a byte byDia_Semana and two TimeSpan values, which default to TimeSpan.Zero; nothing here
 * checks ranges.
 */
using System;

namespace Model.Gestoc
{
    public class tbFuncionarios_Horario_Model
    {
        public int inCodigo { get; set; }

        public int inFuncionario { get; set; }

        public byte byDia_Semana { get; set; }

        public TimeSpan dhInicio { get; set; }

        public TimeSpan dhFim { get; set; }
    }
}
