/*
 * Holds inCodigo, teDescricao and two DateTimes, dhData_Inicio and dhData_Fim, and does not check
 * their order.
 */
using System;

namespace Model.Zensazo
{
    public class tbPeriodos_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }

        public DateTime dhData_Inicio { get; set; }

        public DateTime dhData_Fim { get; set; }
    }
}
