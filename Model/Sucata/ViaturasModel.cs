/*
 * Carries the teMatricula, teMarca and teModelo triple plus a teCombustivel string, all settable,
 * with no logic.
 */
namespace Model.Sucata
{
    public class ViaturasModel
    {
        public string teMatricula { get; set; }

        public string teMarca { get; set; }

        public string teModelo { get; set; }

        public string teCombustivel { get; set; }
    }
}
