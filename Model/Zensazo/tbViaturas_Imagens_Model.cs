/*
 * Maps a brand, model and series combination to an image path and a description; it is plain data.
 */
namespace Model.Zensazo
{
    public class tbViaturas_Imagens_Model
    {
        public int inCodigo { get; set; }

        public int inMarca { get; set; }

        public int inModelo { get; set; }

        public int inSerie { get; set; }

        public string teDescricao { get; set; }

        public string teCaminho { get; set; }
    }
}
