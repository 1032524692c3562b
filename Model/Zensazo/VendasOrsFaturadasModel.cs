using System;

namespace Model.Zensazo
{
    public class VendasOrsFaturadasModel
    {
    }
}
