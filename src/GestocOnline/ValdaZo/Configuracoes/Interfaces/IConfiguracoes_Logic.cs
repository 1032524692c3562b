/*
 * Contract for configuration records keyed by a string id: two list reads, a single-record read,
 * and an update that returns success.
 */
using Logic.GestocOnline.Model.Configuracoes;
using System.Collections.Generic;

namespace Logic.GestocOnline.ValdaZo.Configuracoes.Interfaces
{
    interface IConfiguracoes_Logic
    {
        List<Configuracoes_Model> DevolveRegistos(string id);
        bool AlteraRegisto(Configuracoes_Model configuracoesModel);

        Configuracoes_Model DevolveRegistoUnico(string id);

        List<Configuracoes_Model> DevolveRegistosContido(string id);
    }
}
