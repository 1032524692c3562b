/*
 * Auto-properties only. byRubrica and byGrupo sit beside teRubDescricao and teGruDescricao, which
 * are filled separately, and loCaixa, loBancos and loTransferencia are independent flags.
 */
namespace Model.Zensazo
{
    public class tbConDocumentos_Model
    {
        public string teCodigo { get; set; }

        public int byNumero { get; set; }

        public string teDescricao { get; set; }

        public int inNumerador { get; set; }

        public int byRubrica { get; set; }

        public string teRubDescricao { get; set; }

        public int byGrupo { get; set; }

        public string teGruDescricao { get; set; }

        public bool loCaixa { get; set; }

        public bool loBancos { get; set; }

        public bool loTransferencia { get; set; }
    }
}
