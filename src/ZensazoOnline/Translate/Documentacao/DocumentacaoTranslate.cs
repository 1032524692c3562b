using System.Collections.Generic;
using System.Linq;

namespace Logic.ZensazoOnline.Translate.Documentacao
{
    using Model = Logic.GestocOnline.Model;
    public static class DocumentacaoTranslate
    {
        /// <summary>
        /// nmTipoAnexo maps to DesignacaoTipoAnexo, the one pair whose names differ. Everything
        /// else, including the audit user and date fields, is copied unchanged. A null argument
        /// throws.
        /// </summary>
        public static Model.Documentacao.DocumentacaoModel ToLogicObject(this Dal.ZensazoOnline.Model.Documentacao.tbDocumentacao_Model contactoBd)
        {
            var contacto = new Model.Documentacao.DocumentacaoModel
            {
                Id = contactoBd.Id,
                Ativo = contactoBd.Ativo,
                Caminho = contactoBd.Caminho,
                DataAlteracao = contactoBd.DataAlteracao,
                DataCriacao = contactoBd.DataCriacao,
                Designacao = contactoBd.Designacao,
                DesignacaoTipoAnexo = contactoBd.nmTipoAnexo,
                IdTipoAnexo = contactoBd.IdTipoAnexo,
                Ordem = contactoBd.Ordem,
                UtilizadorAlteracao = contactoBd.UtilizadorAlteracao,
                UtilizadorCriacao = contactoBd.UtilizadorCriacao,
            };

            return contacto;
        }

        /// <summary>
        /// This is the inverse of the mapping above. DesignacaoTipoAnexo goes back into
        /// nmTipoAnexo.
        /// </summary>
        public static Dal.ZensazoOnline.Model.Documentacao.tbDocumentacao_Model ToDalObject(this Model.Documentacao.DocumentacaoModel contactoModel)
        {
            var contacto = new Dal.ZensazoOnline.Model.Documentacao.tbDocumentacao_Model
            {
                Id = contactoModel.Id,
                Ativo = contactoModel.Ativo,
                Caminho = contactoModel.Caminho,
                DataAlteracao = contactoModel.DataAlteracao,
                DataCriacao = contactoModel.DataCriacao,
                Designacao = contactoModel.Designacao,
                nmTipoAnexo = contactoModel.DesignacaoTipoAnexo,
                IdTipoAnexo = contactoModel.IdTipoAnexo,
                Ordem = contactoModel.Ordem,
                UtilizadorAlteracao = contactoModel.UtilizadorAlteracao,
                UtilizadorCriacao = contactoModel.UtilizadorCriacao
            };

            return contacto;
        }

        /// <summary>
        /// Select followed by ToList builds a new list in input order. A null list or a null
        /// element throws, and an empty list gives an empty list.
        /// </summary>
        public static List<Model.Documentacao.DocumentacaoModel> ToLogicObject(this List<Dal.ZensazoOnline.Model.Documentacao.tbDocumentacao_Model> contactoBd)
        {
            return contactoBd.Select(x => x.ToLogicObject()).ToList();
        }

        /// <summary>
        /// This is the list inverse with the same rules: order kept, and null throws.
        /// </summary>
        public static List<Dal.ZensazoOnline.Model.Documentacao.tbDocumentacao_Model> ToDalObject(this List<Model.Documentacao.DocumentacaoModel> contactoModel)
        {
            return contactoModel.Select(x => x.ToDalObject()).ToList();
        }
    }
}
