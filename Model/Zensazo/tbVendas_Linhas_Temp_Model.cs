/*
 * Holds a temporary sales line whose article id is nullable, so a line can exist without a linked
 * article; here the quantity is decimal.
 */
namespace Model.Zensazo
{
    public class tbVendas_Linhas_Temp_Model
    {
        public int inCodigo { get; set; }

        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        /// <summary>
        /// Null means the line has no article id, which is different from zero.
        /// </summary>
        public int? inArtigo { get; set; }

        public string teReferencia { get; set; }

        public string teDescricao { get; set; }

        public decimal nuQuantidade { get; set; }

        public decimal moPreco_Unitario { get; set; }

        public decimal moTotal_Liquido { get; set; }
    }
}
