/*
 * Links a route, branch and client to one document by type and number, with the link's own code
 * and state.
 */
namespace Model.RotaMais
{
    public class Rota_Cliente_Documentos_Model
    {
        public int inCodigo { get; set; }

        public int inRota { get; set; }

        public short byFilial { get; set; }

        public int inCliente { get; set; }

        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public int inEstado { get; set; }
    }
}
