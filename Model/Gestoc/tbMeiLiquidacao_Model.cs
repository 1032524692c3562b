/*
 * Holds a short key and its text, four bool flags, three int fields, and string pairs such as
 * teConta with teConDescricao. Nothing here keeps bySeccao and teSecDescricao, or any other code
 * and its text, in step.
 */
namespace Model.Gestoc
{
    public class tbMeiLiquidacao_Model
    {
        public short byCodigo { get; set; }

        public string teDescricao { get; set; }

        public bool loFinanceira { get; set; }

        public bool loWeb_Ativo { get; set; }

        public int byMovimento { get; set; }

        public string teConta { get; set; }

        public string teConDescricao { get; set; }

        public int bySeccao { get; set; }

        public string teSecDescricao { get; set; }

        public int byPerfil { get; set; }

        public bool loPagamento { get; set; }

        public bool loLetra { get; set; }
    }
}
