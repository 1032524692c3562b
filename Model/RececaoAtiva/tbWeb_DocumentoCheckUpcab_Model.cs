/*
 * Holds a check-up document's header, keyed by document type and number, with plate, free text and
 * repair warnings plus creation and change audit fields.
 */
using System;
using System.Collections.Generic;

namespace Model.RececaoAtiva
{
    public class tbWeb_DocumentoCheckUpcab_Model
    {
        public int Id { get; set; }
        public int DocNumero { get; set; }
        public string DocTipo { get; set; }
        public string Matricula { get; set; }
        public string TextoLivre { get; set; }
        public string AvisosReparacao { get; set; }
        public string UtilizadorCriacao { get; set; }
        public DateTime DataCriacao { get; set; }
        public string UtilizadorAlteracao { get; set; }
        public DateTime DataAlteracao { get; set; }
    }
}
