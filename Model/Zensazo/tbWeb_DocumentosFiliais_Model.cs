/*
 * Plain record pairing two integers, inFilial and inArmazem, with a teDocumento_Tipo text.
 */
namespace Model.Zensazo
{
    public class tbWeb_DocumentosFiliais_Model
    {
        public int inFilial { get; set; }

        public int inArmazem { get; set; }

        public string teDocumento_Tipo { get; set; }
    }
}
