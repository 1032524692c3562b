/*
 * Holds one equivalent article with its references, designation and decimal price, discount and
 * stock.
 */
namespace Model.Tecdoc
{
    public class EquivalenciasArtigosResponse
    {
        public int IdGestoc { get; set; }

        /// <summary>
        /// Spelled IdTecDoc, not IdTecdoc as in the request, so a case-sensitive name match such as
        /// LinhaGenerica_Model.Copia does not pair the two.
        /// </summary>
        public int IdTecDoc { get; set; }

        public int IdMarcaTecdoc { get; set; }

        public string ReferenciaTecDoc { get; set; }

        public string Referencia { get; set; }

        public string Designacao { get; set; }

        public decimal Preco { get; set; }

        public decimal Desconto { get; set; }

        public decimal Stock { get; set; }
    }
}
