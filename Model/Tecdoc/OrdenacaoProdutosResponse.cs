/*
 * Pairs an IdGestoc with an int Ordem; the class itself sorts nothing.
 */
namespace Model.Tecdoc
{
    public class OrdenacaoProdutosResponse
    {
        public int IdGestoc { get; set; }

        public int Ordem { get; set; }
    }
}
