/*
 * Holds inCodigo, teDescricao and inFamilia, and inFamilia is a plain int with no checks.
 */
namespace Model.Zensazo
{
    public class tbSubFamilias_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }

        public int inFamilia { get; set; }
    }
}
