/*
 * Contract for guide lines filtered by document types, number, supplier, excluded suppliers,
 * branch and an order string. Nullable flags for external suppliers, collected and separated apply
 * only when set by the implementation. It also offers a second list read for collection, two line
 * updates and a supplier list.
 */
using Logic.MonitorGuias.Model;
using System.Collections.Generic;

namespace Logic.MonitorGuias.Data.Interfaces
{
    interface ILinhasGuiasLogic
    {
        List<LinhasGuiasModel> DevolveRegistos(List<string> tiposDocumento, int numeroDocumento, string fornecedor, List<string> fornecedoresExcluir, bool? fornecedoresExternos, int byFilial, bool? recolhida, bool? separada, string order);
        List<LinhasGuiasModel> DevolveRegistos_Recolha(List<string> tiposDocumento, int numeroDocumento, string fornecedor, List<string> fornecedoresExcluir, bool? fornecedoresExternos, int byFilial, bool? recolhida, bool? separada, string order);
        /// <summary>
        /// A line is addressed by document number, type, level and line number. These two updates
        /// set its collecting operator or its employee.
        /// </summary>
        bool AlteraLinhaRecolhida(int numeroDocumento, string tipoDocumento, int nivelDocumento, int numeroLinha, int operador);
        bool AlteraLinhaFuncionario(int numeroDocumento, string tipoDocumento, int nivelDocumento, int numeroLinha, int idFuncionario);
        List<string> Devolve_Fornecedores(List<string> tiposDocumento, int numeroDocumento, string fornecedor, List<string> fornecedoresExcluir, bool? fornecedoresExternos, int byFilial);
    }
}
