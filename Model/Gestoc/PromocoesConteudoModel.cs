/*
 * A content path that belongs to a promotion, with its own code.
 */
using System;
using System.Collections.Generic;

namespace Model.Gestoc
{
    public class PromocoesConteudoModel
    {
        public int inCodigo { get; set; }

        public int inPromocao { get; set; }

        public string teCaminho { get; set; }
    }
}
