/*
 * Pairs two ints, inAplicacao and byOperador, with no key field of its own.
 */
namespace Model.Gestoc
{
    public class tbWeb_Acessos_Model
    {
        public int inAplicacao { get; set; }

        public int byOperador { get; set; }
    }
}
