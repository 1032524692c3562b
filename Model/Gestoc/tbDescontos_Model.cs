/*
 * Carries settable values with no logic: seven int fields, two strings and six doubles. The five
 * nuDesconto fields are independent properties, and nothing here orders, combines or range-checks
 * them.
 */
namespace Model.Gestoc
{
    public class tbDescontos_Model
    {
        public int inCodigo { get; set; }

        public int inArtigo { get; set; }

        public int inEntidade { get; set; }

        public string teCategoria { get; set; }

        public int inFamilia { get; set; }

        public int inSubFamilia { get; set; }

        public int inMarca { get; set; }

        public int inArtigo_Grupo { get; set; }

        public string tePreco_Tipo { get; set; }

        public double nuIncremento { get; set; }

        /// <summary>
        /// These are double, so they carry binary rounding, and mixing them with decimal amounts
        /// needs an explicit cast.
        /// </summary>
        public double nuDesconto { get; set; }

        public double nuDesconto_Segundo { get; set; }

        public double nuDesconto_Terceiro { get; set; }

        public double nuDesconto_Quarto { get; set; }

        public double nuDesconto_Quinto { get; set; }
    }
}
