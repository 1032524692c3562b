/*
 * Holds two strings and a decimal Total, with no rounding applied here.
 */
namespace Model.Notificacoes
{
    public class VendasDocumentoModel
    {
        public string teCodigo { get; set; }

        public string teDescricao { get; set; }

        public decimal Total { get; set; }
    }
}
