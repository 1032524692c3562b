using System;

namespace Model.Zensazo
{
    public class tbLinhas_Model
    {
    }
}
