/*
 * Plain record of a code, a text and two DateTime bounds; nothing enforces their order.
 */
using System;

namespace Model.Zensazo
{
    public class tbWeb_Promocoes_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }

        public DateTime dhDataInicio { get; set; }

        public DateTime dhDataFim { get; set; }
    }
}
