/*
 * Offers list, fetch, create, update and delete for documentation records in the Gestoc Online
 * database. Every method converts with DocumentacaoTranslate, turning the logic model into a data
 * model on the way in and the data model back into a logic model on the way out. Apart from that,
 * it hands the call and its out values straight to the data layer. The connection string comes
 * from the Global_ConnectionGestocOnline setting or from the caller.
 */
using System.Collections.Generic;
using System.Web.Hosting;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Dal.GestocOnline.Data.Documentacao.Classes;
using Dal.GestocOnline.Data.Documentacao.Interfaces;
using Dal.ZensazoOnline.Model.Documentacao;
using Logic.Zensazo;
using Logic.GestocOnline.Data.Documentacao.Interfaces;
using Logic.GestocOnline.Model.Documentacao;
using Logic.ZensazoOnline.Translate.Documentacao;
using Model.Zensazo;
using Model.RececaoAtiva;

namespace Logic.GestocOnline.Data.Documentacao.Classes

{
    public class DocumentacaoLogic : IDocumentacaoLogic
    {
        /// <summary>
        /// Typed by its interface, though both constructors create a tbDocumentacao_Dal.
        /// </summary>
        private readonly ItbDocumentacao_Dal _tbDocumentacaoDal;
        private string _connectionString = "";

        public DocumentacaoLogic()
        {
            _tbDocumentacaoDal = new tbDocumentacao_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestocOnline").Valor);
            _connectionString = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestocOnline").Valor;

        }

        public DocumentacaoLogic(string connectionStrings)
        {
            _connectionString = connectionStrings;
            _tbDocumentacaoDal = new tbDocumentacao_Dal(_connectionString);
        }

        public List<DocumentacaoModel> DevolveRegistos(int id, string nome)
        {
            return DocumentacaoTranslate.ToLogicObject(_tbDocumentacaoDal.DevolveRegistos(id, nome));
        }

        public DocumentacaoModel DevolveRegistoPorId(int id)
        {
            return DocumentacaoTranslate.ToLogicObject(_tbDocumentacaoDal.DevolveRegistosPorId(id));
        }
        
        /// <summary>
        /// saiId and saiMensagem are whatever the data layer sets, passed back unchanged.
        /// </summary>
        public bool NovoRegisto(DocumentacaoModel documento, out string saiMensagem, out int saiId)
        {
            return _tbDocumentacaoDal.NovoRegisto(DocumentacaoTranslate.ToDalObject(documento), out saiMensagem, out saiId);
        }
        public bool AlterarRegisto(DocumentacaoModel documento, out string saiMensagem)
        {
            return _tbDocumentacaoDal.AlteraRegisto(DocumentacaoTranslate.ToDalObject(documento), out saiMensagem);
        }
        /// <summary>
        /// Deletes by id alone, so no model conversion is needed.
        /// </summary>
        public bool ApagaRegisto(int id, out string saiMensagem)
        {
            return _tbDocumentacaoDal.ApagaRegisto(id, out saiMensagem);
        }
    }
}
