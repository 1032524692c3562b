/*
 * Holds an int key, a second int, a DateTime and a string, with no logic or checks.
 */
using System;

namespace Model.Gestoc
{
    public class tbContactos_Visitas_Model
    {
        public int inCodigo { get; set; }

        public int inContacto { get; set; }

        public DateTime dhData { get; set; }

        public string teObservacoes { get; set; }
    }
}
