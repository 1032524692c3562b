/*
 * Line id_detalle of requisition id_requi, linked to a list item by id_ListaCompra. It carries the
 * same Solicitante and authorization fields as Requisicion next to item quantities, motivo,
 * fecha_concretada and segment and unit names.
 */
using Logic.Models;
using System;


namespace Logic.Models.Shopping
{
    public class RequisicionDetalle
    {
        public int id_requi { get; set; }
        public int id_detalle { get; set; }
        public int id_ListaCompra { get; set; }
        public int cantidad { get; set; }
        public int cantidad_recibida { get; set; }
        public string? prod_nombre { get; set; }
        public string? motivo { get; set; }
        public string? Solicitante { get; set; }
        public string? Autorizacion { get; set; }
        public string? AutorizacionCompras { get; set; }
        public DateTime fecha_concretada { get; set; }
        public string? segmentoNegocio { get; set; }
        public string? nombre_unidadNegocio { get; set; }
    }
}
