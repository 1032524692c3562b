/*
 * Auto-properties only. moDebito, moCredito and moTotal are stored independently, and
 * dhData_Execucao reads DateTime.MinValue when unset.
 */
using System;
namespace Model.Zensazo
{
    public class tbCCOutHistorico_Model
    {
        /// <summary>
        /// inOrdem leads this class, while the other history models here begin with inCodigo; this
        /// class has no inCodigo member.
        /// </summary>
        public int inOrdem { get; set; }

        public string teDocTipo { get; set; }

        public int inDocNumero { get; set; }

        public string teDocNumExterno { get; set; }

        public int byTipo { get; set; }

        public DateTime dhData_Execucao { get; set; }

        public string teDescricao { get; set; }

        public int nmRubricaMovimento { get; set; }

        public decimal moDebito { get; set; }

        public decimal moCredito { get; set; }

        public decimal moTotal { get; set; }

        public int byFilial { get; set; }

        public int byOperador_Numero { get; set; }
    }
}
