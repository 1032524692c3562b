/*
 * Holds only the teMatricula, teMarca and teModelo strings, with no logic.
 */
namespace Model.Zensazo
{
    public class MatriculaMarcaModeloModel
    {
        public string teMatricula { get; set; }

        public string teMarca { get; set; }

        public string teModelo { get; set; }
    }
}
