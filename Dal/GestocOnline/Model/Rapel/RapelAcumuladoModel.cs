/*
 * Holds an accumulated rapel value and an accumulated quantity as decimals.
 */
namespace Dal.GestocOnline.Model.Rapel
{
    public class RapelAcumuladoModel
    {
        public decimal ValorRapel { get; set; }

        public decimal QuantidadeRapel { get; set; }
    }
}
