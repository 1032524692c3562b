/*
 * Holds one answer of a check-up document for a check-up item, keyed by document type and number,
 * with an integer and a text value plus creation and change audit fields.
 */
using System;
using System.Collections.Generic;

namespace Model.RececaoAtiva
{
    public class tbWeb_DocumentoCheckUpLin_Model
    {
        public int Id { get; set; }
        public int DocNumero { get; set; }
        public string DocTipo { get; set; }
        public int IdCheckUpItem { get; set; }
        public int Valor1 { get; set; }
        public string Valor2 { get; set; }
        public string UtilizadorCriacao { get; set; }
        public DateTime DataCriacao { get; set; }
        public string UtilizadorAlteracao { get; set; }
        public DateTime DataAlteracao { get; set; }
    }
}
