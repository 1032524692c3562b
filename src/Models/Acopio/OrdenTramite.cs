/*
 * Holds one procedure order with its folio, requesting user, date, text status, user phone and
 * approval count.
 */
using System;

namespace Logic.Models.Acopio
{
    public class OrdenTramite
    {
        public int IdFolioTramite { get; set; }
        public string Nombre { get; set; }
        public int Folio { get; set; }
        public int Id_Usuario { get; set; }
        public DateTime Fecha { get; set; }
        public string Estatus { get; set; }
        public string Telefono_Usuario { get; set; }
        public long IsAprobado { get; set; }
    }
}
