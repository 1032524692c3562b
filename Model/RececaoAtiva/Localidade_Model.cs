/*
 * Holds a locality as an id and a designation text.
 */
namespace Model.RececaoAtiva
{
    public class Localidade_Model
    {
        public int Id { get; set; }
        public string Designacao { get; set; }
    }
}
