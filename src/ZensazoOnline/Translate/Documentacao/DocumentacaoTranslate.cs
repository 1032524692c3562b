/*
 * Converts document attachment records between the data-access model and the logic model, singly
 * and as lists. Each direction copies the same eleven properties. Only one property is renamed:
 * the attachment type designation, which is nmTipoAnexo on the data-access side and
 * DesignacaoTipoAnexo on the logic side. The list overloads delegate to the single-item ones, so a
 * mapping change needs to be made only in the two single-item methods.
 */
using System.Collections.Generic;
using System.Linq;

namespace Logic.ZensazoOnline.Translate.Documentacao
{
    using Model = Logic.GestocOnline.Model;
    public static class DocumentacaoTranslate
    {
        /// <summary>
        /// The creation and change dates and users are copied as read; nothing here sets them to
        /// the current time or user.
        /// </summary>
        public static Model.Documentacao.DocumentacaoModel ToLogicObject(this Dal.ZensazoOnline.Model.Documentacao.tbDocumentacao_Model documentacaoBd)
        {
            var documentacao = new Model.Documentacao.DocumentacaoModel
            {
                Id = documentacaoBd.Id,
                Ativo = documentacaoBd.Ativo,
                Caminho = documentacaoBd.Caminho,
                DataAlteracao = documentacaoBd.DataAlteracao,
                DataCriacao = documentacaoBd.DataCriacao,
                Designacao = documentacaoBd.Designacao,
                DesignacaoTipoAnexo = documentacaoBd.nmTipoAnexo,
                IdTipoAnexo = documentacaoBd.IdTipoAnexo,
                Ordem = documentacaoBd.Ordem,
                UtilizadorAlteracao = documentacaoBd.UtilizadorAlteracao,
                UtilizadorCriacao = documentacaoBd.UtilizadorCriacao,
            };

            return documentacao;
        }

        /// <summary>
        /// Mirror of the method above; a property added to only one of the two initializers is
        /// silently dropped in the other direction.
        /// </summary>
        public static Dal.ZensazoOnline.Model.Documentacao.tbDocumentacao_Model ToDalObject(this Model.Documentacao.DocumentacaoModel documentacaoModel)
        {
            var documentacao = new Dal.ZensazoOnline.Model.Documentacao.tbDocumentacao_Model
            {
                Id = documentacaoModel.Id,
                Ativo = documentacaoModel.Ativo,
                Caminho = documentacaoModel.Caminho,
                DataAlteracao = documentacaoModel.DataAlteracao,
                DataCriacao = documentacaoModel.DataCriacao,
                Designacao = documentacaoModel.Designacao,
                nmTipoAnexo = documentacaoModel.DesignacaoTipoAnexo,
                IdTipoAnexo = documentacaoModel.IdTipoAnexo,
                Ordem = documentacaoModel.Ordem,
                UtilizadorAlteracao = documentacaoModel.UtilizadorAlteracao,
                UtilizadorCriacao = documentacaoModel.UtilizadorCriacao
            };

            return documentacao;
        }

        public static List<Model.Documentacao.DocumentacaoModel> ToLogicObject(this List<Dal.ZensazoOnline.Model.Documentacao.tbDocumentacao_Model> documentacaoBd)
        {
            return documentacaoBd.Select(x => x.ToLogicObject()).ToList();
        }

        /// <summary>
        /// ToList runs the projection at once, so the returned list does not follow later changes
        /// to the input list; a null list makes Select throw ArgumentNullException.
        /// </summary>
        public static List<Dal.ZensazoOnline.Model.Documentacao.tbDocumentacao_Model> ToDalObject(this List<Model.Documentacao.DocumentacaoModel> documentacaoModel)
        {
            return documentacaoModel.Select(x => x.ToDalObject()).ToList();
        }
    }
}
