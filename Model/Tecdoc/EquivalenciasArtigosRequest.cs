/*
 * Carries three values, IdTecdoc, IdMarca and Referencia, as a request object with no logic.
 */
namespace Model.Tecdoc
{
    public class EquivalenciasArtigosRequest
    {
        public int IdTecdoc { get; set; }

        public int IdMarca { get; set; }

        public string Referencia { get; set; }
    }
}
