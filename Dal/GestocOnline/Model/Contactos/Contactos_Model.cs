/*
 * A contact's details held as flat strings: names, address, town, postcode, phones, email, site,
 * zone and subzone, category, manager, seller and notes. Only Id is numeric. Unlike the
 * configuration models, the strings have no defaults and stay null until set.
 */
namespace Dal.GestocOnline.Model.Contactos
{
    public class Contactos_Model
    {
        public int Id { get; set; }

        public string Nome { get; set; }

        public string Segundo_Nome { get; set; }

        public string Morada { get; set; }

        public string Localidade { get; set; }

        public string Codigo_Postal { get; set; }

        public string Telefone { get; set; }

        public string Fax { get; set; }

        public string Email { get; set; }

        public string Site { get; set; }

        public string Sms { get; set; }

        public string Contacto_Preferencial { get; set; }

        public string Zona { get; set; }

        public string SubZona { get; set; }

        public string Categoria { get; set; }

        public string Gestor { get; set; }

        public string Contacto { get; set; }

        public string Nib { get; set; }

        public string Actividade { get; set; }

        public string Contribuinte { get; set; }

        public string Vendedor { get; set; }

        public string Observacoes { get; set; }
    }
}
