/*
 * Plain auto-properties for Controller, Pagina, the menu fields, OrdemMenu and a Seleccionado
 * flag, with no validation or defaults.
 */
namespace Logic.GestocOnline.Model.Utilizadores
{
    public class Paginas_Model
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
