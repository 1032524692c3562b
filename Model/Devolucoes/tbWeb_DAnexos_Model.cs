/*
 * An attachment as a file-type string and its raw bytes.
 */
namespace Model.Devolucoes
{
    public class tbWeb_DAnexos_Model
    {
        public string TipoFicheiro { get; set; }

        public byte[] Bytes { get; set; }
    }
}
