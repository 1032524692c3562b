/*
 * Builds a checklist part view from a checklist row, keyed by document type, number and part id,
 * with room for its photos.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Model.RececaoAtiva
{
    /// <summary>
    /// A checklist part of a document (tbCabecalhos_checklist) with its photos.
    /// </summary>
    public class ParteViaturaInfo_Model
    {
        public string TipoDoc { get; set; }
        public int NumDoc { get; set; }
        public int IdParte { get; set; }
        public string Observacoes { get; set; }
        public List<Foto_Model> Fotos { get; set; } = new List<Foto_Model>();

        public ParteViaturaInfo_Model()
        {
        }

        /// <summary>
        /// Fotos is not filled from the row and stays the empty list from its initializer, so
        /// photos have to be added separately.
        /// </summary>
        public ParteViaturaInfo_Model(tbCabecalhos_checklist_Model parte)
        {
            TipoDoc = parte.teDocumento_tipo;
            NumDoc = parte.inDocumento_Numero;
            IdParte = parte.inParteViatura;
            Observacoes = parte.teObservacoes;
        }
    }
}
