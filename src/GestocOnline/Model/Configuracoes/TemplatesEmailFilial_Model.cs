/*
 * Email template row whose five string properties match TemplatesEmail_Model, yet it is a distinct
 * type with no shared base here.
 */
namespace Logic.GestocOnline.Model.Configuracoes
{
    public class TemplatesEmailFilial_Model
    {
        public string Id { get; set; }

        public string Origem { get; set; }

        public string Titulo { get; set; }

        public string Opcoes { get; set; }

        public string Conteudo { get; set; }
    }
}
