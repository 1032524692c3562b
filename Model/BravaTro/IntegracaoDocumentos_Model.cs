/*
 * Links an integration document, by type and number, to one line of another document, by type,
 * number and line.
 */
namespace Model.BravaTro
{
    public class IntegracaoDocumentos_Model
    {
        public string teDocumento_Tipo_Integracao { get; set; }

        public int inDocumento_Numero_Integracao { get; set; }

        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public int inLinha { get; set; }
    }
}
