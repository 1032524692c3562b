using Dal.GestocOnline.Model.Configuracoes;

namespace Dal.GestocOnline.Data.Configuracoes.Classes
{
    /// <summary>
    /// The settings file: &lt;Configuracoes&gt;&lt;Configuracao Id="" Designacao="" Valor=""/&gt;...
    /// </summary>
    public class Configuracoes_Dal : RegistosXml<Configuracoes_Model>
    {
        public Configuracoes_Dal() : base("Configuracao")
        {
        }
    }
}
