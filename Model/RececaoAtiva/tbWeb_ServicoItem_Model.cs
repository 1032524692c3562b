/*
 * Holds one service item with reference and designation, linked to its group by IdGrupo.
 */
using System;
using System.Collections.Generic;

namespace Model.RececaoAtiva
{
    public class tbWeb_ServicoItem_Model
    {
        public int Id { get; set; }
        public int IdGrupo { get; set; }
        public string Referencia { get; set; }
        public string Designacao { get; set; }
    }
}
