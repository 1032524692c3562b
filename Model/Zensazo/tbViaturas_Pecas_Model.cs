/*
 * Plain record of two integers, inCodigo and inArtigo, and three strings; values are set freely,
 * with no checks.
 */
namespace Model.Zensazo
{
    public class tbViaturas_Pecas_Model
    {
        public int inCodigo { get; set; }

        public string teMatricula { get; set; }

        public int inArtigo { get; set; }

        public string teDescricao { get; set; }

        public string teReferencia { get; set; }
    }
}
