/*
 * Wraps a single IdGestoc int as a request object with no logic.
 */
namespace Model.Tecdoc
{
    public class OrdenacaoProdutosRequest
    {
        public int IdGestoc { get; set; }
    }
}
