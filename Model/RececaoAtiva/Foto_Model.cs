namespace Model.RececaoAtiva
{
    /// <summary>
    /// Holds one photo as an id, file name, file type and raw bytes.
    /// </summary>
    public class Foto_Model
    {
        public int Id { get; set; }

        public string NomeFicheiro { get; set; }

        public string TipoFicheiro { get; set; }

        public byte[] Bytes { get; set; }
    }
}
