/*
 * Rebate definition row: id and name, start and end dates, purchase and quantity targets with
 * their maxima, reached value and quantity, a return percentage, group, family, subfamily and
 * brand ids with names, and an active flag.
 */
using System;

namespace Logic.GestocOnline.Model.Rapel
{
    public class RapelModel
    {
        public int IdRapel { get; set; }

        public string NomeRapel { get; set; }

        public DateTime DataInicio { get; set; }

        public DateTime DataFim { get; set; }

        /// <summary>
        /// Targets and maxima are independent values. The class imposes no ordering between them,
        /// or between DataInicio and DataFim.
        /// </summary>
        public decimal ObjetivoCompras { get; set; }

        public decimal ObjetivoQuantidade { get; set; }
        
        public decimal ObjetivoComprasMaximo { get; set; }

        public decimal ObjetivoQuantidadeMaximo { get; set; }

        public decimal Valor { get; set; }

        public decimal Quantidade { get; set; }
        
        /// <summary>
        /// Stored as a plain decimal with no range check in this class.
        /// </summary>
        public decimal PercentagemDevolucao { get; set; }

        /// <summary>
        /// Each filter id is paired with a name string. Ids read 0 and names null when unset, and
        /// nothing keeps an id and its name in step.
        /// </summary>
        public int IdArtigoGrupo { get; set; }

        public string NomeGrupoArtigo { get; set; }

        public int IdFamilia { get; set; }

        public string NomeFamilia { get; set; }

        public int IdSubFamilia { get; set; }

        public string NomeSubFamilia { get; set; }

        public int IdMarca { get; set; }

        public string NomeMarca { get; set; }

        public bool Ativo { get; set; }
    }
}
