using Logic.Models;

namespace Logic.Models.Util
{
    /// <summary>
    /// Id and name pair for one unidadNegocio.
    /// </summary>
    public class UTIL_UnidadNegocio
    {
        public int id_unidadNegocio { get; set; }
        public string? nombre_UnidadNegocio { get; set; }
    }
}
