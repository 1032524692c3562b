/*
 * Pairs one service group with the list of service items under it.
 */
using System;
using System.Collections.Generic;

namespace Model.RececaoAtiva
{
    public class ServicosGrupos_Model
    {
        public tbWeb_ServicoGrupo_Model Grupo { get; set; }
        public List<tbWeb_ServicoItem_Model> Servicos { get; set; }
    }
}
