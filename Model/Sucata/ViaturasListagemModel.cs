/*
 * Same teMatricula, teMarca and teModelo triple as ViaturasModel, with a loInativo flag instead of
 * teCombustivel.
 */
namespace Model.Sucata
{
    public class ViaturasListagemModel
    {
        public string teMatricula { get; set; }

        public string teMarca { get; set; }

        public string teModelo { get; set; }

        public bool loInativo { get; set; }
    }
}
