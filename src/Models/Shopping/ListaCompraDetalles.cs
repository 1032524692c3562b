/*
 * Item row of a ListaCompra with prod_nombre, cantidad and cantidad_recibida, motivo,
 * fecha_concretada, Solicitante and Autorizacion, and the segment and unit names.
 */
using System;


namespace Logic.Models.Shopping
{
    public class ListaCompraDetalles
    {
        public int id_ListaCompra { get; set; }
        public string? prod_nombre { get; set; }
        public int cantidad { get; set; }
        public int cantidad_recibida { get; set; }
        public string? motivo { get; set; }
        public DateTime fecha_concretada { get; set; }
        public string? Solicitante { get; set; }
        public string? Autorizacion { get; set; }
        public string? segmentoNegocio { get; set; }
        public string? nombre_unidadNegocio { get; set;}
    }
}
