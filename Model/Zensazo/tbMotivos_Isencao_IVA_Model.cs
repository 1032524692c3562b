/*
 * Holds inCodigo plus two strings, teCodigo and teDescricao, without validation.
 */
namespace Model.Zensazo
{
    public class tbMotivos_Isencao_IVA_Model
    {
        public int inCodigo { get; set; }

        public string teCodigo { get; set; }

        public string teDescricao { get; set; }
    }
}
