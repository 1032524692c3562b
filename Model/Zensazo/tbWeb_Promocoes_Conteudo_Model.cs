/*
 * Plain record tying a teCaminho text to an inPromocao number, with no logic.
 */
namespace Model.Zensazo
{
    public class tbWeb_Promocoes_Conteudo_Model
    {
        public int inCodigo { get; set; }

        public int inPromocao { get; set; }

        public string teCaminho { get; set; }
    }
}
