/*
 * Stores sixteen independent values: six ints, three strings, two DateTimes and five decimals.
 * Nothing computes the totals or caps them against their _Maximo counterparts.
 */
using System;

namespace Model.Zensazo
{
    public class tbRapel_Model
    {
        public int inCodigo { get; set; }

        public string teNome { get; set; }

        public string teEntidade_Tipo { get; set; }

        public int inEntidade { get; set; }

        public string teCategoria { get; set; }

        /// <summary>
        /// Both dates default to DateTime.MinValue, and a start later than the end is accepted
        /// without complaint.
        /// </summary>
        public DateTime dhData_Inicio { get; set; }

        public DateTime dhData_Fim { get; set; }

        public int inArtigo_Grupo { get; set; }

        public int inFamilia { get; set; }

        public int inSubFamilia { get; set; }

        public int inMarca { get; set; }

        public decimal moTotal_Compras { get; set; }

        public decimal moTotal_Quantidade { get; set; }

        public decimal moTotal_Compras_Maximo { get; set; }

        public decimal moTotal_Quantidade_Maximo { get; set; }

        public decimal moPercentagem_Devolucao { get; set; }
    }
}
