/*
 * Holds one article's location row per warehouse with a loPrincipal flag, a decimal nuStock and a
 * change date.
 */
namespace Model.Zensazo
{
    public class tbArtigos_Arrumo_Model
    {
        public int inArtigo { get; set; }

        public int byArmazem { get; set; }

        public int inLocalizacao { get; set; }

        public bool loPrincipal { get; set; }

        public decimal nuStock { get; set; }

        /// <summary>
        /// System.DateTime is written in full because this file has no using directive.
        /// </summary>
        public System.DateTime dhData_Alteracao { get; set; }
    }
}
