/*
 * Has the same inCodigo and teDescricao shape as the classification and evaluation models, with no
 * logic.
 */
namespace Model.Zensazo
{
    public class tbArtigos_Grupos_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
