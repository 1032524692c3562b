/*
 * Plain record of a code, a text, inMarca and two DateTime values; nothing keeps dhDataFim after
 * dhDataInicio.
 */
using System;

namespace Model.Zensazo
{
    public class tbWeb_Campanhas_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }

        public int inMarca { get; set; }

        public DateTime dhDataInicio { get; set; }

        public DateTime dhDataFim { get; set; }
    }
}
