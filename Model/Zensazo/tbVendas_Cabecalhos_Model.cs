using System;

namespace Model.Zensazo
{
    public class tbVendas_Cabecalhos_Model
    {
    }
}
