using Dal.GestocOnline.Model.Configuracoes;

namespace Dal.GestocOnline.Data.Configuracoes.Classes
{
    /// <summary>
    /// The printers file: &lt;Impressoras&gt;&lt;Impressora Id="" NomeImpressora=""/&gt;...
    /// </summary>
    public class Impressoras_Dal : RegistosXml<Impressoras_Model>
    {
        public Impressoras_Dal() : base("Impressora")
        {
        }
    }
}
