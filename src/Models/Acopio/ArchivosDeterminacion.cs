/*
 * Describes a file attached to a determination or beneficiary, with its path, type, name,
 * validation text and comments.
 */
namespace Logic.Models.Acopio
{
    public class ArchivosDeterminacion
    {
        public int Id_Archivo { get; set; }
        public string Ruta_Archivo { get; set; }
        public string Tipo_Archivo { get; set; }
        public int? Id_Usuario { get; set; }
        public int? Id_Determinacion { get; set; }
        public int? Id_Beneficiario { get; set; }
        public string Validacion { get; set; }
        public string Nombre_Archivo { get; set; }
        public int? IdMysql { get; set; }
        public string Comentarios { get; set; }
    }
}
