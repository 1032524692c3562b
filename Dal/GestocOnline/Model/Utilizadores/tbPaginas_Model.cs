/*
 * Describes a page by controller and page name, with its designation, menu, menu text, menu order
 * and a selection flag.
 */
namespace Dal.GestocOnline.Model.Utilizadores
{
    public class tbPaginas_Model
    {
        public string Controller { get; set; }

        public string Pagina { get; set; }

        public string DesignacaoPagina { get; set; }

        public string Menu { get; set; }

        public string TextoMenu { get; set; }

        public int OrdemMenu { get; set; }

        public bool Seleccionado { get; set; }
    }
}
