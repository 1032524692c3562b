/*
 * Holds an int inCodigo and two strings, teChave and teDescricao.
 */
namespace Model.Zensazo
{
    public class tbDocumentacao_Model
    {
        public int inCodigo { get; set; }

        public string teChave { get; set; }

        public string teDescricao { get; set; }
    }
}
