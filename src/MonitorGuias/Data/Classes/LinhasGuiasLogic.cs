/*
 * Exposes the guide and order lines of the guides monitor, the suppliers found in them, and two
 * updates on single lines. Each read method picks one SQL file in the MonitorGS query folder and
 * hands it, with the filters unchanged, to one shared data-access object, so the file name alone
 * decides which query runs. Line results are then mapped to logic models. Devolve_Fornecedores
 * looks up the kind of each requested document type and merges the supplier lists of the matching
 * queries. As with the header class, construction reads the connection setting and needs an active
 * web request to resolve the query folder.
 */
using System.Collections.Generic;
using Configuracoes = Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic;
using System.Linq;
using System.Web;
using Logic.MonitorGuias.Translates;

namespace Logic.MonitorGuias.Data.Classes
{
    public class LinhasGuiasLogic : Interfaces.ILinhasGuiasLogic
    {
        #region CONFIGURAÇÕES INICIAIS

        // Obtem os documentos do Monitor de Guias
        private readonly Dal.MonitorGS.Data.Classes.LinhasGuiasDal linhasGuiasDal = new Dal.MonitorGS.Data.Classes.LinhasGuiasDal(new Configuracoes().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        // Ficheiros SQL da pasta Querys dentro da pasta MonitorGS
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/MonitorGS/");

        #endregion CONFIGURAÇÕES INICIAIS

        #region "DEVOLVE REGISTOS"
        /// <summary>
        /// The file path is passed to the DAL in third position, ahead of the supplier filters,
        /// which differs from the order of this method's own parameters.
        /// </summary>
        public List<Model.LinhasGuiasModel> DevolveRegistos(List<string> tiposDocumento, int numeroDocumento, string fornecedor, List<string> fornecedoresExcluir, bool? fornecedoresExternos, int byFilial, bool? recolhida, bool? separada, string order)
        {
            var pathFicheiro = pastaFicheirosSql + "LinhasGuias.sql";
            return linhasGuiasDal.DevolveLinhas(tiposDocumento, numeroDocumento, pathFicheiro, fornecedor, fornecedoresExcluir, fornecedoresExternos, byFilial, recolhida,separada, order).ToLogicObject();
        }

        /// <summary>
        /// Same filters and same DAL call as DevolveRegistos; only the SQL file differs, so the
        /// query file alone selects which lines are returned.
        /// </summary>
        public List<Model.LinhasGuiasModel> DevolveRegistos_Recolha(List<string> tiposDocumento, int numeroDocumento, string fornecedor, List<string> fornecedoresExcluir, bool? fornecedoresExternos, int byFilial, bool? recolhida, bool? separada, string order)
        {
            var pathFicheiro = pastaFicheirosSql + "LinhasGuias_Recolha.sql";
            return linhasGuiasDal.DevolveLinhas(tiposDocumento, numeroDocumento, pathFicheiro, fornecedor, fornecedoresExcluir, fornecedoresExternos, byFilial, recolhida, separada, order).ToLogicObject();
        }

        public List<Model.LinhasGuiasModel> DevolveLinhas(List<string> tiposDocumento, int numeroDocumento, string fornecedor, List<string> fornecedoresExcluir, bool? fornecedoresExternos, int byFilial, bool? recolhida, bool? separada, string order)
        {
            var pathFicheiro = pastaFicheirosSql + "Devolve_Linhas.sql";
            return linhasGuiasDal.DevolveLinhas(tiposDocumento, numeroDocumento, pathFicheiro, fornecedor, fornecedoresExcluir, fornecedoresExternos, byFilial, recolhida, separada, order).ToLogicObject();
        }


        /// <summary>
        /// Although named for guides, it returns line models like the other readers; the file
        /// Devolve_Linhas_Guias.sql decides which lines come back.
        /// </summary>
        public List<Model.LinhasGuiasModel> DevolveGuias(List<string> tiposDocumento, int numeroDocumento, string fornecedor, List<string> fornecedoresExcluir, bool? fornecedoresExternos, int byFilial, bool? recolhida, bool? separada, string order)
        {
            var pathFicheiro = pastaFicheirosSql + "Devolve_Linhas_Guias.sql";
            return linhasGuiasDal.DevolveLinhas(tiposDocumento, numeroDocumento, pathFicheiro, fornecedor, fornecedoresExcluir, fornecedoresExternos, byFilial, recolhida, separada, order).ToLogicObject();
        }

        public List<Model.LinhasGuiasModel> DevolveEncomendas(List<string> tiposDocumento, int numeroDocumento, string fornecedor, List<string> fornecedoresExcluir, bool? fornecedoresExternos, int byFilial, bool? recolhida, bool? separada, string order)
        {
            var pathFicheiro = pastaFicheirosSql + "Devolve_Linhas_Encomendas.sql";
            return linhasGuiasDal.DevolveLinhas(tiposDocumento, numeroDocumento, pathFicheiro, fornecedor, fornecedoresExcluir, fornecedoresExternos, byFilial, recolhida, separada, order).ToLogicObject();
        }
        #endregion "DEVOLVE REGISTOS"

        #region "ALTERA RECOLHIDA"
        /// <summary>
        /// Forwards the line key (document number, type, level and line number) and the operator to
        /// the DAL; the returned bool comes straight from it, with no checks here.
        /// </summary>
        public bool AlteraLinhaRecolhida(int numeroDocumento, string tipoDocumento, int nivelDocumento, int numeroLinha, int operador)
        {
            return linhasGuiasDal.AlteraLinhaRecolhida(numeroDocumento, tipoDocumento, nivelDocumento, numeroLinha, operador);
        }
        #endregion "ALTERA RECOLHIDA"

        #region "ALTERA MARCA"
        /// <summary>
        /// Uses the same line key as AlteraLinhaRecolhida but stores the employee id instead of the
        /// operator; the result is the DAL's bool unchanged.
        /// </summary>
        public bool AlteraLinhaFuncionario(int numeroDocumento, string tipoDocumento, int nivelDocumento, int numeroLinha, int idFuncionario)
        {
            return linhasGuiasDal.AlteraLinhaFuncionario(numeroDocumento, tipoDocumento, nivelDocumento, numeroLinha, idFuncionario);
            
        }
        #endregion "ALTERA MARCA"

        #region "DEVOLVE FORNECEDORES"

        /// <summary>
        /// Reader for supplier names; unlike the line readers it takes no collected, separated or
        /// order filters, and the DAL result is copied into a new List.
        /// </summary>
        public List<string> Devolve_FornecedoresLinhas(List<string> tiposDocumento, int numeroDocumento, string fornecedor, List<string> fornecedoresExcluir, bool? fornecedoresExternos, int byFilial)
        {
            var pathFicheiro = pastaFicheirosSql + "Devolve_Fornecedores_Linhas.sql";
            return linhasGuiasDal.DevolveFornecedor(tiposDocumento, numeroDocumento, pathFicheiro, fornecedor, fornecedoresExcluir, fornecedoresExternos, byFilial).ToList();
        }



        public List<string> Devolve_FornecedoresGuias(List<string> tiposDocumento, int numeroDocumento, string fornecedor, List<string> fornecedoresExcluir, bool? fornecedoresExternos, int byFilial)
        {
            var pathFicheiro = pastaFicheirosSql + "Devolve_Fornecedores_Guias.sql";
            return linhasGuiasDal.DevolveFornecedor(tiposDocumento, numeroDocumento, pathFicheiro, fornecedor, fornecedoresExcluir, fornecedoresExternos, byFilial).ToList();
        }

        public List<string> Devolve_FornecedoresEncomendas(List<string> tiposDocumento, int numeroDocumento, string fornecedor, List<string> fornecedoresExcluir, bool? fornecedoresExternos, int byFilial)
        {
            var pathFicheiro = pastaFicheirosSql + "Devolve_Fornecedores_Encomendas.sql";
            return linhasGuiasDal.DevolveFornecedor(tiposDocumento, numeroDocumento, pathFicheiro, fornecedor, fornecedoresExcluir, fornecedoresExternos, byFilial).ToList();
        }
        /// <summary>
        /// Builds the supplier list across document kinds. Example: tiposDocumento holds one code
        /// whose record has byTipo 0 and another with byTipo 2. That sets compras and encomendas,
        /// so the lines query and the orders query both run, and their results are appended in that
        /// order, lines first.
        /// </summary>
        public List<string> Devolve_Fornecedores(List<string> tiposDocumento, int numeroDocumento, string fornecedor, List<string> fornecedoresExcluir, bool? fornecedoresExternos, int byFilial)
        {
            var lista = new List<string>();
            var compras = false;
            var encomendas = false;
            var vendas = false;
            // Each type code is looked up through a new tbCCCliDocumentos_Logic and only the first
            // returned record is read; byTipo values other than 0, 1 and 2 set no flag.
            foreach (var documentoCompra in tiposDocumento)
            {
                var documentoCompraLogic = new Zensazo.tbCCCliDocumentos_Logic();
                var documentoCompraModel = documentoCompraLogic.DevolveRegistos(documentoCompra).FirstOrDefault();

                if (documentoCompraModel.byTipo == 0)
                    compras = true;
                if (documentoCompraModel.byTipo == 1)
                    vendas = true;
                if (documentoCompraModel.byTipo == 2)
                    encomendas = true;
            }
            // Each query receives the whole tiposDocumento list, not only the codes of its own
            // kind.
            if (compras)
            {
                var fornecedoresLinhas = Devolve_FornecedoresLinhas(tiposDocumento, numeroDocumento, fornecedor, fornecedoresExcluir, fornecedoresExternos, byFilial).ToList();
                lista.AddRange(fornecedoresLinhas);
            }

            if (vendas)
            {
                var fornecedoresGuias = Devolve_FornecedoresGuias(tiposDocumento, numeroDocumento, fornecedor, fornecedoresExcluir, fornecedoresExternos, byFilial).ToList();
                lista.AddRange(fornecedoresGuias);
            }

            if (encomendas)
            {
                var fornecedoresEncomendas = Devolve_FornecedoresEncomendas(tiposDocumento, numeroDocumento, fornecedor, fornecedoresExcluir, fornecedoresExternos, byFilial).ToList();
                lista.AddRange(fornecedoresEncomendas);
            }

            // The merged list is not de-duplicated, so a supplier returned by two queries appears
            // twice; if no flag was set the list is empty.
            return lista;

        }
        #endregion "DEVOLVE FORNECEDORES"
    }
}
