/*
 * Links a service reference to a document by type and number, with its own id.
 */
using System;
using System.Collections.Generic;

namespace Model.RececaoAtiva
{
    public class tbWeb_ServicoItemOR_Model
    {
        public int Id { get; set; }
        public string DocTipo { get; set; }
        public int DocNum { get; set; }
        public string Referencia { get; set; }
    }
}
