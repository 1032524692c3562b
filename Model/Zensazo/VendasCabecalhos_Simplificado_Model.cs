using System;

namespace Model.Zensazo
{
    public class VendasCabecalhos_Simplificado_Model
    {
        public short byArmazem { get; set; }
    }
}
