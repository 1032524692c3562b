/*
 * Row that is built empty or copied from a RececaoAtiva.ParteViaturaInfo_Model, with no other
 * logic.
 */
namespace Model.Zensazo
{
    public class tbCabecalhos_checklist_Model
    {
        public tbCabecalhos_checklist_Model()
        {
        }

        /// <summary>
        /// Copies TipoDoc, NumDoc, IdParte and Observacoes one to one. A null parte throws
        /// NullReferenceException at the first member access.
        /// </summary>
        public tbCabecalhos_checklist_Model(RececaoAtiva.ParteViaturaInfo_Model parte)
        {
            teDocumento_tipo = parte.TipoDoc;
            inDocumento_Numero = parte.NumDoc;
            inParteViatura = parte.IdParte;
            teObservacoes = parte.Observacoes;
        }

        public string teDocumento_tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public int inParteViatura { get; set; }

        public string teObservacoes { get; set; }
    }
}
