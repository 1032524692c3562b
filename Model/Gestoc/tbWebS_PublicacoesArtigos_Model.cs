/*
 * Links ints inArtigo and inPublicacao with a string teCodigo, a string teUtilizador and a
 * DateTime dhData.
 */
using System;

namespace Model.Gestoc
{
    public class tbWebS_PublicacoesArtigos_Model
    {
        public int inArtigo { get; set; }

        public int inPublicacao { get; set; }

        public string teCodigo { get; set; }

        public string teUtilizador { get; set; }

        public DateTime dhData { get; set; }
    }
}
