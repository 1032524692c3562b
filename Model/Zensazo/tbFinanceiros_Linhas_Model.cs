/*
 * Carries 31 auto-properties with no logic: ints, strings, three DateTimes, decimals and two
 * bools. The paired pay and receive amounts, their Iva values and their net values are stored
 * independently. Nothing here computes one of them from another or from nuIva_Taxa.
 */
using System;

namespace Model.Zensazo
{
    public class tbFinanceiros_Linhas_Model
    {
        public int inCodigo { get; set; }

        public int inLinha { get; set; }

        public string teCabecalho_Tipo { get; set; }

        public int inCabecalho_Numero { get; set; }

        /// <summary>
        /// The three DateTime properties are DateTime.MinValue until assigned, and nothing requires
        /// emission to precede the due date.
        /// </summary>
        public DateTime dhCabecalho_Data { get; set; }

        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public DateTime dhDocumento_Emissao { get; set; }

        public DateTime dhDocumento_Vencimento { get; set; }

        public int byDocumento_Condicao_Pagamento { get; set; }

        public string teEntidade_Tipo { get; set; }

        public int inEntidade_Numero { get; set; }

        public string teEntidade_Nome { get; set; }

        public string teDescricao { get; set; }

        public int inRubrica { get; set; }

        public int inFuncionario_Numero { get; set; }

        public string teTelefone { get; set; }

        public string teViatura { get; set; }

        public decimal moPagar { get; set; }

        public decimal moReceber { get; set; }

        public decimal nuIva_Taxa { get; set; }

        public decimal moReceber_Iva_Valor { get; set; }

        public decimal moReceber_Liquido { get; set; }

        public decimal moPagar_Iva_Valor { get; set; }

        public decimal moPagar_Liquido { get; set; }

        public int byOperador { get; set; }

        /// <summary>
        /// Both flags default to false and are independent of each other.
        /// </summary>
        public bool loContrapartida { get; set; }

        public bool loImpressao { get; set; }

        public int byFilial { get; set; }

        public int inExportacao { get; set; }

        public int inCentro_Custo { get; set; }
    }
}
