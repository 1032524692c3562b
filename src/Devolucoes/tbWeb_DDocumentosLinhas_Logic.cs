using System;
using System.Collections.Generic;

namespace Logic.Devolucoes
{
    /// <summary>
    /// Reads the lines of invoices, delivery notes (guias) and orders (encomendas) through the Dal.
    /// </summary>
    public class tbWeb_DDocumentosLinhas_Logic
    {
        private readonly Dal.Devolucoes.tbWeb_DDocumentosLinhas_Dal tbWebDDocumentosLinhasDal = new Dal.Devolucoes.tbWeb_DDocumentosLinhas_Dal(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        /// <summary>
        /// Método que chama o Dal para devolver 
        /// todas as linhas de um documento
        /// de acordo com os parametros passados
        /// por parametro
        /// </summary>
        public List<Model.Devolucoes.tbWeb_DDocumentosLinhas_Model> DevolveRegistos(List<string> tipoDocumentos, int numeroDocumento, string tipoDocumento, string pesquisa, int idCliente, DateTime dataEmissao, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            return tbWebDDocumentosLinhasDal.DevolveRegistos(tipoDocumentos, numeroDocumento, tipoDocumento, pesquisa, idCliente, dataEmissao, pagina, numeroRegistos, out totalRegistos);
        }

        /// <summary>
        /// Método que chama o Dal para devolver 
        /// todas as linhas de um documento
        /// de acordo com os parametros passados
        /// por parametro
        /// </summary>
        public List<Model.Devolucoes.tbWeb_DDocumentosLinhas_Model> DevolveRegistos_Guias(List<string> tipoDocumentos, int numeroDocumento, string tipoDocumento, string pesquisa, int idCliente, DateTime dataEmissao, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            return tbWebDDocumentosLinhasDal.DevolveRegistos_Guias(tipoDocumentos, numeroDocumento, tipoDocumento, pesquisa, idCliente, dataEmissao, pagina, numeroRegistos, out totalRegistos);
        }

        /// <summary>
        /// Método que chama o Dal para devolver 
        /// todas as linhas de um documento
        /// de acordo com os parametros passados
        /// por parametro
        /// </summary>
        public List<Model.Devolucoes.tbWeb_DDocumentosLinhas_Model> DevolveRegistos_Encomendas(List<string> tipoDocumentos, int numeroDocumento, string tipoDocumento, string pesquisa, int idCliente, DateTime dataEmissao, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            return tbWebDDocumentosLinhasDal.DevolveRegistos_Encomendas(tipoDocumentos, numeroDocumento, tipoDocumento, pesquisa, idCliente, dataEmissao, pagina, numeroRegistos, out totalRegistos);
        }

        /// <summary>
        /// Método para devolver os documentos filtrados por pesquisa de referencia nos documentos
        /// </summary>
        /// <param name="tipoDocumentos">Tipos de documentosa para tratar</param>
        /// <param name="numeroDocumento">Número de documento </param>
        /// <param name="tipoDocumento">Tipos de documentos</param>
        /// <param name="referencia">Referencia a procurar</param>
        /// <param name="idCliente"> id do cliente</param>
        /// <param name="pagina">numero da página</param>
        /// <param name="numeroRegistos">Numero de registos para olhar</param>
        /// <param name="totalRegistos">Out do total de registos, nao utilizado</param>
        public List<Model.Devolucoes.tbWeb_DDocumentosLinhas_Model> LinhasFiltradas_DevolveRegistos(List<string> tipoDocumentos, int numeroDocumento, string tipoDocumento, string referencia, int idCliente, DateTime dataEmissao, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            List<Model.Devolucoes.tbWeb_DDocumentosLinhas_Model> result = new List<Model.Devolucoes.tbWeb_DDocumentosLinhas_Model>();
            // The same filters go to the three queries and their results are joined in this order:
            // documents, delivery notes, orders.
            List<Model.Devolucoes.tbWeb_DDocumentosLinhas_Model> docs = DevolveRegistos(tipoDocumentos, numeroDocumento, tipoDocumento, referencia, idCliente, dataEmissao, pagina, numeroRegistos, out totalRegistos);
            foreach (var item in docs)
            {
                result.Add(item);
            }
            List<Model.Devolucoes.tbWeb_DDocumentosLinhas_Model> guia = DevolveRegistos_Guias(tipoDocumentos, numeroDocumento, tipoDocumento, referencia, idCliente, dataEmissao, pagina, numeroRegistos, out totalRegistos);
            foreach (var item in guia)
            {
                result.Add(item);
            }
            // totalRegistos is written by each query in turn, so only the last would remain before
            // the reset below.
            List<Model.Devolucoes.tbWeb_DDocumentosLinhas_Model> encomenda = DevolveRegistos_Encomendas(tipoDocumentos, numeroDocumento, tipoDocumento, referencia, idCliente, dataEmissao, pagina, numeroRegistos, out totalRegistos);
            foreach (var item in encomenda)
            {
                result.Add(item);
            }


            // The out count is always zero here; paging is applied to each query separately, not
            // to the combined list.
            totalRegistos = 0;
            return result;
        }
    }
}
