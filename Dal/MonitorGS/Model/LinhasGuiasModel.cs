/*
 * Carries one document line for collection. It holds document and line identity, item references
 * and designation, client, quantity, collection state with its time and operator, location,
 * assigned employee and vehicle plate.
 */
using System;

namespace Dal.MonitorGS.Model
{
    public class LinhasGuiasModel
    {
        public int NumeroLinha { get; set; }

        public string TipoDocumento { get; set; }

        public int NumeroDocumento { get; set; }

        public DateTime Data { get; set; }

        public string Referencia { get; set; }

        public string ReferenciaFornecedor { get; set; }

        public string Designacao { get; set; }

        public string LocalDescarga { get; set; }

        public string NomeCliente { get; set; }

        public string Documento { get; set; }

        public decimal Quantidade { get; set; }

        public bool Recolhida { get; set; }

        /// <summary>
        /// Level 0, 1 or 2, the same value LinhasGuiasDal's update methods take to pick the lines
        /// table.
        /// </summary>
        public int NivelDocumento { get; set; }

        public string Observacoes { get; set; }

        public DateTime DataRecolha { get; set; }

        public int OperadorRecolha { get; set; }

        public string Localizacao { get; set; }

        public string Marca { get; set; }

        /// <summary>
        /// The employee id that AlteraLinhaFuncionario writes to the line.
        /// </summary>
        public int IdFuncionario { get; set; }

        public string CategoriaCliente { get; set; }

        public int TipoServico { get; set; }

        public string Observacao { get; set; }

        public int SeparadosQuantidade { get; set; }

        public string ReferenciaSegunda { get; set; }

        public string Matricula { get; set; }
    }
}
