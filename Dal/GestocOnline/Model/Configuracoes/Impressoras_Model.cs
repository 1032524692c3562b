/*
 * A printer's id and name, both empty strings until set.
 */
namespace Dal.GestocOnline.Model.Configuracoes
{
    public class Impressoras_Model
    {
        public string Id { get; set; } = "";

        public string NomeImpressora { get; set; } = "";
    }
}
