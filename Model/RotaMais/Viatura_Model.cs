/*
 * Plain settable properties for teMatricula, teMarca, teModelo, a short byFilial and a loInterna
 * flag, with no logic.
 */
namespace Model.RotaMais
{
    public class Viatura_Model
    {
        public string teMatricula { get; set; }

        public string teMarca { get; set; }

        public string teModelo { get; set; }

        public short byFilial { get; set; }

        public bool loInterna { get; set; }
    }
}
