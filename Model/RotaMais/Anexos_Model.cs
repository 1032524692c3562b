/*
 * Holds one attachment as a file type and raw bytes.
 */
namespace Model.RotaMais
{
    public class Anexos_Model
    {
        public string TipoFicheiro { get; set; }

        public byte[] Bytes { get; set; }
    }
}
