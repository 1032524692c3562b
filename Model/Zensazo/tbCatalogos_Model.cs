/*
 * Holds inCodigo, teDescricao and five separate teReferencia strings, numbered 1 to 5 rather than
 * kept in a collection.
 */
namespace Model.Zensazo
{
    public class tbCatalogos_Model
    {
        public int inCodigo { get; set; }

        public string teReferencia1 { get; set; }

        public string teReferencia2 { get; set; }

        public string teReferencia3 { get; set; }

        public string teReferencia4 { get; set; }

        public string teReferencia5 { get; set; }

        public string teDescricao { get; set; }
    }
}
