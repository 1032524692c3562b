/*
 * Contract for documentation records. Create, change and delete return success with a message in
 * saiMensagem, and NovoRegisto also outputs the new id.
 */
using Logic.GestocOnline.Model.Documentacao;
using System.Collections.Generic;

namespace Logic.GestocOnline.Data.Documentacao.Interfaces
{
    public interface IDocumentacaoLogic
    {
        bool AlterarRegisto(DocumentacaoModel documento, out string saiMensagem);
        bool ApagaRegisto(int id, out string saiMensagem);
        DocumentacaoModel DevolveRegistoPorId(int id);
        List<DocumentacaoModel> DevolveRegistos(int id, string nome);
        bool NovoRegisto(DocumentacaoModel documento, out string saiMensagem, out int saiId);
    }
}
