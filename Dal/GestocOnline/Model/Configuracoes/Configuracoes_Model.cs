/*
 * A setting's id, name and value; all three start as empty strings, not null.
 */
namespace Dal.GestocOnline.Model.Configuracoes
{
    public class Configuracoes_Model
    {
        public string Id { get; set; } = "";

        public string Designacao { get; set; } = "";

        public string Valor { get; set; } = "";
    }
}
