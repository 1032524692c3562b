/*
 * Holds a coded description entry that also carries an article id.
 */
namespace Model.Zensazo
{
    public class tbViaturas_Cilindradas_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }

        public int inArtigo { get; set; }
    }
}
