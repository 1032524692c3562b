/*
 * Holds byMeio and three decimals, and never checks nuPeso_Inferior against nuPeso_Superior.
 */
namespace Model.Zensazo
{
    public class tbExpedicao_Tabela_Model
    {
        public int byMeio { get; set; }

        public decimal nuPeso_Inferior { get; set; }

        public decimal nuPeso_Superior { get; set; }

        public decimal moTabela { get; set; }
    }
}
