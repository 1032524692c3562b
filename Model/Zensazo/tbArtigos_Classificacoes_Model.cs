/*
 * Holds an int inCodigo and a teDescricao, the same shape as tbArtigos_Grupos_Model.
 */
namespace Model.Zensazo
{
    public class tbArtigos_Classificacoes_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
