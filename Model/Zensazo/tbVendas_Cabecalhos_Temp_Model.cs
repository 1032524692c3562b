/*
 * Holds eleven values with no logic: the strings teDocumento_Tipo and teAssinatura, three shorts,
 * three ints, the DateTime dhData, the bool loAlterado and the decimal moTotal_Liquido. Until set,
 * they keep null, MinValue, false and zero.
 */
using System;

namespace Model.Zensazo
{
    public class tbVendas_Cabecalhos_Temp_Model
    {
        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public short byTipo { get; set; }

        public short byOperador { get; set; }

        public short byFilial { get; set; }

        public int inEntidade { get; set; }

        public DateTime dhData { get; set; }

        public bool loAlterado { get; set; }

        public string teAssinatura { get; set; }

        public int inMesa { get; set; }

        public decimal moTotal_Liquido { get; set; }
    }
}
