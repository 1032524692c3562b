/*
 * Holds an int inArtigo, strings teResultado and teUtilizador and a DateTime dhData, with no key
 * field.
 */
using System;

namespace Model.Gestoc
{
    public class tbWebS_ArtigosHistorico_Model
    {
        public int inArtigo { get; set; }

        public string teResultado { get; set; }

        public string teUtilizador { get; set; }

        public DateTime dhData { get; set; }
    }
}
