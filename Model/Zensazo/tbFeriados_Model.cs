/*
 * Holds inCodigo, teDescricao and dhData_Feriado, a DateTime that defaults to MinValue.
 */
using System;

namespace Model.Zensazo
{
    public class tbFeriados_Model
    {
        public int inCodigo { get; set; }

        public DateTime dhData_Feriado { get; set; }

        public string teDescricao { get; set; }
    }
}
