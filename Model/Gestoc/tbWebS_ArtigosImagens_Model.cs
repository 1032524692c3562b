/*
 * Holds ints inArtigo and inOrdem, a string teCaminho, a DateTime and a string teUtilizador; no
 * ordering is enforced.
 */
using System;

namespace Model.Gestoc
{
    public class tbWebS_ArtigosImagens_Model
    {
        public int inArtigo { get; set; }

        public int inOrdem { get; set; }

        public string teCaminho { get; set; }

        public DateTime dhData { get; set; }

        public string teUtilizador { get; set; }
    }
}
