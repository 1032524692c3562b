/*
 * Declares the documentation table's operations: listing by id and name, fetching one by id, and
 * adding, changing and deleting rows, each write with a message out.
 */
using System.Collections.Generic;
using Dal.ZensazoOnline.Model.Documentacao;

namespace Dal.GestocOnline.Data.Documentacao.Interfaces
{
    public interface ItbDocumentacao_Dal
    {
        List<tbDocumentacao_Model> DevolveRegistos(int id, string nome);
        tbDocumentacao_Model DevolveRegistosPorId(int id);
        bool NovoRegisto(tbDocumentacao_Model registo, out string saiMensagem, out int saiId);
        bool AlteraRegisto(tbDocumentacao_Model registo, out string saiMensagem);
        bool ApagaRegisto(int id, out string saiMensagem);
    }
}
