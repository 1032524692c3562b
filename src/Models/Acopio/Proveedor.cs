/*
 * Groups a supplier's code and name with its lot movements.
 */
using System.Collections.Generic;

namespace Logic.Models.Acopio
{
    public class Proveedor
    {
        public string CodeProveedor { get; set; }
        public string NameProveedor { get; set; }
        /// <summary>
        /// Starts as an empty list, so it is not null unless a caller assigns null.
        /// </summary>
        public List<MovProveedor> Lotes { get; set; } = new List<MovProveedor>();
    }
}
