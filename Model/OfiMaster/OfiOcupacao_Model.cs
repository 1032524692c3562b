/*
 * Pairs an int key and a string with a bool loProdutiva that defaults to false.
 */
namespace Model.OfiMaster
{
    public class OfiOcupacao_Model
    {
        public int inCodigo { get; set; }

        public string teDescricao { get; set; }

        public bool loProdutiva { get; set; }
    }
}
