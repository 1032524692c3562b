/*
 * Holds inCodigo, inOcupacao and teDescricao, and inOcupacao is a plain int with no checks.
 */
namespace Model.Zensazo
{
    public class tbTempos_Ocupacoes_Motivos_Model
    {
        public int inCodigo { get; set; }

        public int inOcupacao { get; set; }

        public string teDescricao { get; set; }
    }
}
