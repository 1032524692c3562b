/*
 * Holds int keys inCodigo and inMarca, two strings and a decimal nuDesconto, none of them
 * validated.
 */
namespace Model.Gestoc
{
    public class tbMarcas_Descontos_Model
    {
        public int inCodigo { get; set; }

        public int inMarca { get; set; }

        public string teCodigo { get; set; }

        public string teDescricao { get; set; }

        public decimal nuDesconto { get; set; }
    }
}
