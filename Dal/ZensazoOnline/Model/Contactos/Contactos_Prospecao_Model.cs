/*
 * Holds a prospecting contact's condition text, a yes/no state and notes.
 */
namespace Dal.ZensazoOnline.Model.Contactos
{
    public class Contactos_Prospecao_Model
    {
        public string Condicao { get; set; }

        public bool Estado { get; set; }

        public string Observacoes { get; set; }
    }
}
