/*
 * Plain record of inCampanha and inArtigo numbers and a decimal nuDesconto, with no range check.
 */
namespace Model.Zensazo
{
    public class tbWeb_Campanhas_Linhas_Model
    {
        public int inCodigo { get; set; }

        public int inCampanha { get; set; }

        public int inArtigo { get; set; }

        public decimal nuDesconto { get; set; }
    }
}
