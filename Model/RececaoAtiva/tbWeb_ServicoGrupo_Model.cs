/*
 * Holds one service group with a designation and an active flag.
 */
using System;
using System.Collections.Generic;

namespace Model.RececaoAtiva
{
    public class tbWeb_ServicoGrupo_Model
    {
        public int Id { get; set; }
        public string Designacao { get; set; }
        public bool Ativo { get; set; }
    }
}
