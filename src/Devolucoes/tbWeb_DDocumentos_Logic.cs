using System;
using System.Collections.Generic;
using System.Linq;

namespace Logic.Devolucoes
{
    /// <summary>
    /// Finds a customer's documents by number or reference and lists distinct document type and
    /// number pairs.
    /// </summary>
    public class tbWeb_DDocumentos_Logic
    {
        private readonly Dal.Devolucoes.tbWeb_DDocumentos_Dal tbWebDDocumentosDal = new Dal.Devolucoes.tbWeb_DDocumentos_Dal(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        /// <summary>
        /// Método que chama o Dal para devolver os documentos 
        /// </summary>
        /// <param name="tipoDocumentos"> lista com os tipos de documentos a mostrar</param>
        /// <param name="query">query da pesquisa(Tipo doc+num doc)</param>
        /// <param name="tipoDocumento">tipo de documento</param>
        /// <param name="data">data de emissão</param>
        /// <param name="idCliente">id do cliente</param>
        public List<Model.Devolucoes.tbWeb_DDocumentos_Model> DevolveRegistos(List<string> tipoDocumentos, string query, string tipoDocumento, DateTime data, int idCliente, string requisicao)
        {
            return tbWebDDocumentosDal.DevolveRegistos(tipoDocumentos, query, tipoDocumento, data, idCliente, requisicao);
        }

        /// <summary>
        /// Método que chama o Dal para devolver os documentos por numero de documento
        /// </summary>
        /// <param name="tipoDocumentos"> lista com os tipos de documentos a mostrar</param>
        /// <param name="query">query da pesquisa(Tipo doc+num doc)</param>
        /// <param name="tipoDocumento">tipo de documento</param>
        /// <param name="data">data de emissão</param>
        /// <param name="idCliente">id do cliente</param>
        public List<Model.Devolucoes.tbWeb_DDocumentos_Model> DevolveRegistos_ByNumeroDocumento(List<string> tipoDocumentos, string query, string tipoDocumento, DateTime data, int idCliente)
        {
            return tbWebDDocumentosDal.DevolveRegistos_ByNumeroDocumento(tipoDocumentos, query, tipoDocumento, data, idCliente);
        }

        /// <summary>
        /// Método para devolver todos os documentos possíveis filtrados pela procura
        /// </summary>
        /// <param name="tipoDocumentos">lista com os tipos de documentos a limitar</param>
        /// <param name="query">Query da pesquisa</param>
        /// <param name="tipoDocumento">Tipos de documentos possíveis</param>
        /// <param name="data">Data da fatura</param>
        /// <param name="idCliente">Id do cliente</param>
        public List<Tuple<string,string,DateTime>> DevolveDocumentosFiltrados(List<string> tipoDocumentos, string query, string tipoDocumento, DateTime data, int idCliente)
        {
            // Each tuple is type, number as text and issue date; the first line seen for a type
            // and number decides the date kept.
            List<Tuple<string,string,DateTime>> tipoNumero = new List<Tuple<string, string, DateTime>>();
            //logic para devolver os documentos e ver as linhas resultantes
            List<Model.Devolucoes.tbWeb_DDocumentos_Model> documentos = tbWebDDocumentosDal.DevolveRegistos_ByNumeroDocumento(tipoDocumentos, query, tipoDocumento, data, idCliente);
            Devolucoes.tbWeb_DDocumentosLinhas_Logic logic = new Devolucoes.tbWeb_DDocumentosLinhas_Logic();
            foreach (var item in documentos)
            {
                // For each document found, its lines of all three kinds are read without paging
                // and without a reference filter.
                List<Model.Devolucoes.tbWeb_DDocumentosLinhas_Model> linhasDocumentos = logic.DevolveRegistos(tipoDocumentos, item.NumeroDocumento, item.TipoDocumento, string.Empty, idCliente, data, null, null, out int totalResultados).ToList();
                foreach (var linha in linhasDocumentos)
                {
                    // Duplicates are checked by a linear scan, so the cost grows with the square
                    // of the number of distinct documents.
                    if (!tipoNumero.Any(y => y.Item1 == linha.TipoDocumento && y.Item2 == linha.NumeroDocumento.ToString()))
                        tipoNumero.Add(new Tuple<string, string, DateTime>(linha.TipoDocumento, linha.NumeroDocumento.ToString(), linha.DataEmissao));
                }
                List<Model.Devolucoes.tbWeb_DDocumentosLinhas_Model> linhasGuias = logic.DevolveRegistos_Guias(tipoDocumentos, item.NumeroDocumento, item.TipoDocumento, string.Empty, idCliente, data, null, null, out int totalResultadosGuias).ToList();
                foreach (var guia in linhasGuias)
                {
                    if (!tipoNumero.Any(y => y.Item1 == guia.TipoDocumento && y.Item2 == guia.NumeroDocumento.ToString()))
                        tipoNumero.Add(new Tuple<string, string, DateTime>(guia.TipoDocumento, guia.NumeroDocumento.ToString(), guia.DataEmissao));
                }
                List<Model.Devolucoes.tbWeb_DDocumentosLinhas_Model> linhasEncomendas = logic.DevolveRegistos_Encomendas(tipoDocumentos, item.NumeroDocumento, item.TipoDocumento, string.Empty, idCliente, data, null, null, out int totalResultadosEncomendas).ToList();
                foreach (var encomenda in linhasEncomendas)
                {
                    if (!tipoNumero.Any(y => y.Item1 == encomenda.TipoDocumento && y.Item2 == encomenda.NumeroDocumento.ToString()))
                        tipoNumero.Add(new Tuple<string, string, DateTime>(encomenda.TipoDocumento, encomenda.NumeroDocumento.ToString(), encomenda.DataEmissao));
                }
            }
            return tipoNumero;
        }

        /// <summary>
        /// Método para devolver todos os documentos possíveis filtrados pela procura das referencias dos documentos
        /// </summary>
        /// <param name="tipoDocumentos">lista com os tipos de documentos a limitar</param>
        /// <param name="referencia">Query da pesquisa</param>
        /// <param name="tipoDocumento">Tipos de documentos possíveis</param>
        /// <param name="data">Data da fatura</param>
        /// <param name="idCliente">Id do cliente</param>
        public List<Tuple<string, string, DateTime>> DevolveDocumentosFiltradosByReferencia(List<string> tipoDocumentos, string referencia, string tipoDocumento, DateTime data, int idCliente)
        {
            List<Tuple<string, string, DateTime>> tipoNumero = new List<Tuple<string, string, DateTime>>();
            Devolucoes.tbWeb_DDocumentosLinhas_Logic logic = new Devolucoes.tbWeb_DDocumentosLinhas_Logic();
            // Number zero and an empty type leave the document filter to the reference alone,
            // whose meaning is decided by the Dal.
            List<Model.Devolucoes.tbWeb_DDocumentosLinhas_Model> linhasDocumentos = logic.DevolveRegistos(tipoDocumentos, 0, string.Empty, referencia, idCliente, data, null, null, out int totalResultados).ToList();
            foreach (var linha in linhasDocumentos)
            {
                if (!tipoNumero.Any(y => y.Item1 == linha.TipoDocumento && y.Item2 == linha.NumeroDocumento.ToString()))
                    tipoNumero.Add(new Tuple<string, string, DateTime>(linha.TipoDocumento, linha.NumeroDocumento.ToString(), linha.DataEmissao));
            }
            List<Model.Devolucoes.tbWeb_DDocumentosLinhas_Model> linhasGuias = logic.DevolveRegistos_Guias(tipoDocumentos, 0, string.Empty, referencia, idCliente, data, null, null, out int totalResultadosGuias).ToList();
            foreach (var guia in linhasGuias)
            {
                if (!tipoNumero.Any(y => y.Item1 == guia.TipoDocumento && y.Item2 == guia.NumeroDocumento.ToString()))
                    tipoNumero.Add(new Tuple<string, string, DateTime>(guia.TipoDocumento, guia.NumeroDocumento.ToString(), guia.DataEmissao));
            }
            List<Model.Devolucoes.tbWeb_DDocumentosLinhas_Model> linhasEncomendas = logic.DevolveRegistos_Encomendas(tipoDocumentos, 0, string.Empty, referencia, idCliente, data, null, null, out int totalResultadosEncomendas).ToList();
            foreach (var encomenda in linhasEncomendas)
            {
                if (!tipoNumero.Any(y => y.Item1 == encomenda.TipoDocumento && y.Item2 == encomenda.NumeroDocumento.ToString()))
                    tipoNumero.Add(new Tuple<string, string, DateTime>(encomenda.TipoDocumento, encomenda.NumeroDocumento.ToString(), encomenda.DataEmissao));
            }
            return tipoNumero;
        }
    }
}
