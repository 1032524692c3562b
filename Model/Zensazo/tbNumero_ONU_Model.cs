/*
 * Holds inCodigo, inArtigo and two strings, teCodigo and teDescricao, without validation.
 */
namespace Model.Zensazo
{
    public class tbNumero_ONU_Model
    {
        public int inCodigo { get; set; }

        public int inArtigo { get; set; }

        public string teCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
