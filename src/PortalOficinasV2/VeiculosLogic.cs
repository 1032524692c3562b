/*
 * Exposes vehicle, cadastro and orçamento operations for the workshop portal, creating a fresh
 * VeiculosDal on each call with no connection string supplied here. Most methods pass their
 * arguments through unchanged. The list methods first build a document-type filter, preferring a
 * web.config AppSettings key and falling back to a configuration record. Quote validation first
 * resolves its document from a message record, then delegates. Paged methods hand totalRegistos to
 * the Dal to fill.
 */
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using Model.PortalOficinasV2;
using Dal.PortalOficinasV2;
using System;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;

namespace Logic.PortalOficinasV2
{
    public class VeiculosLogic
    {
        public List<VeiculosModel> DevolveVeiculos(int idCliente, string search, int pagina, int nRegistos, out int totalRegistos)
        {
            // A new Dal is made per call, so no state carries over between calls on one
            // VeiculosLogic.
            VeiculosDal veiculosDal = new VeiculosDal();

            return veiculosDal.DevolveTodos(idCliente, search, pagina, nRegistos, out totalRegistos);
        }

        public VeiculosModel DevolveVeiculosMatricula(string matricula)
        {
            VeiculosDal veiculosDal = new VeiculosDal();

            return veiculosDal.DevolveMatricula(matricula);
        }

        public List<CadastroModel> DevolveCadastro(string matricula, int pagina, int numeroRegistos, out int totalRegistos)
        {
            List<string> tipoDocumento = new List<string>();

            // The AppSettings key DocumentosCadastro wins whenever it exists, even if empty; only
            // when it is absent is the PortalOficinas_DocumentosCadastro record read. An empty key
            // therefore yields an empty type list.
            string configuracao = ConfigurationManager.AppSettings["DocumentosCadastro"] != null ? ConfigurationManager.AppSettings["DocumentosCadastro"] : new Configuracoes_Logic().DevolveRegistoUnico("PortalOficinas_DocumentosCadastro").Valor;
            // Blank and whitespace-only pieces are dropped, so "FT; ;OR;" gives FT and OR.
            tipoDocumento.AddRange(configuracao.Split(';').Where(x => !string.IsNullOrWhiteSpace(x)));

            VeiculosDal veiculosDal = new VeiculosDal();

            return veiculosDal.DevolveCadastro(matricula, pagina, numeroRegistos, tipoDocumento, out totalRegistos);
        }

        /// <summary>
        /// Same type resolution as DevolveCadastro, plus a free-text pesquisa passed to the Dal.
        /// </summary>
        public List<CadastroModel> DevolveCadastroPesquisa(string matricula, int pagina, int numeroRegistos, string pesquisa, out int totalRegistos)
        {
            List<string> tipoDocumento = new List<string>();

            string configuracao = ConfigurationManager.AppSettings["DocumentosCadastro"] != null ? ConfigurationManager.AppSettings["DocumentosCadastro"] : new Configuracoes_Logic().DevolveRegistoUnico("PortalOficinas_DocumentosCadastro").Valor;
            tipoDocumento.AddRange(configuracao.Split(';').Where(x => !string.IsNullOrWhiteSpace(x)));

            VeiculosDal veiculosDal = new VeiculosDal();

            return veiculosDal.DevolveCadastroPesquisa(matricula, pagina, numeroRegistos, tipoDocumento, pesquisa, out totalRegistos);
        }

        public List<CadastroDetalheModel> DevolveCadastroDetalhe(string tipoDocumento, int numeroDocumento, int pagina, int numeroRegistos, out int totalRegistos)
        {
            VeiculosDal veiculosDal = new VeiculosDal();

            return veiculosDal.DevolveCadastroDetalhe(tipoDocumento, numeroDocumento, pagina, numeroRegistos, out totalRegistos);
        }

        public List<CadastroFicheiroModel> DevolveFicheirosCadastro(string tipoDocumento, int numeroDocumento)
        {
            VeiculosDal veiculosDal = new VeiculosDal();

            return veiculosDal.DevolveFicheirosCadastro(tipoDocumento, numeroDocumento);
        }

        public List<CadastroFicheiroModel> DevolveFicheirosCadastroId(int id)
        {
            VeiculosDal veiculosDal = new VeiculosDal();

            return veiculosDal.DevolveFicheirosCadastroId(id);
        }

        #region Orçamento

        public List<OrcamentoModel> DevolveOrcamentos(string matricula, int pagina, int numeroRegistos, out int totalRegistos)
        {
            List<string> tipoDocumento = new List<string>();

            // Same precedence as for cadastro, using the DocumentosOrcamento key and the
            // PortalOficinas_DocumentosOrcamento record.
            string configuracao = ConfigurationManager.AppSettings["DocumentosOrcamento"] != null ? ConfigurationManager.AppSettings["DocumentosOrcamento"] : new Configuracoes_Logic().DevolveRegistoUnico("PortalOficinas_DocumentosOrcamento").Valor;
            tipoDocumento.AddRange(configuracao.Split(';').Where(x => !string.IsNullOrWhiteSpace(x)));

            VeiculosDal veiculosDal = new VeiculosDal();

            return veiculosDal.DevolveOrcamentos(matricula, pagina, numeroRegistos, tipoDocumento, out totalRegistos);
        }

        public List<OrcamentoDetalheModel> DevolveOrcamentoDetalhe(string tipoDocumento, int numeroDocumento, int pagina, int numeroRegistos, out int totalRegistos)
        {
            VeiculosDal veiculosDal = new VeiculosDal();

            return veiculosDal.DevolveOrcamentoDetalhe(tipoDocumento, numeroDocumento, pagina, numeroRegistos, out totalRegistos);
        }

        public List<OrcamentoFicheiroModel> DevolveFicheirosOrcamento(string tipoDocumento, int numeroDocumento)
        {
            VeiculosDal veiculosDal = new VeiculosDal();

            return veiculosDal.DevolveFicheirosOrcamento(tipoDocumento, numeroDocumento);
        }

        /// <summary>
        /// Looks up the message by id to learn which quote document (TipoDocumento and
        /// NumeroDocumento) the selected lines belong to, then asks the Dal to validate those
        /// lines; saiMensgem carries the outcome text.
        /// </summary>
        public bool ValidaItemsOrcamento(int idMensagem, List<int> listaLinhas, out string saiMensgem)
        {
            MensagensLogic mensagensLogic = new MensagensLogic();

            // The message is fetched before the empty-list check, so even a call with no lines
            // performs this lookup.
            MensagensModel mensagem = mensagensLogic.DevolveId(idMensagem);

            // An empty list returns false with a fixed message and never reaches the Dal; a null
            // list makes Any throw ArgumentNullException.
            if(!listaLinhas.Any())
            {
                saiMensgem = "Sem linhas para validar!";
                return false;
            }

            VeiculosDal veiculosDal = new VeiculosDal();

            return veiculosDal.ValidaItemsOrcamento(mensagem.TipoDocumento, mensagem.NumeroDocumento, listaLinhas, out saiMensgem);
        }

        #endregion

        /// <summary>
        /// Saves changes to a vehicle; the result and saiMensagem come straight from the Dal.
        /// </summary>
        public bool AlteraRegisto(VeiculosModel model, out string saiMensagem)
        {
            VeiculosDal veiculosDal = new VeiculosDal();

            return veiculosDal.AlteraRegisto(model, out saiMensagem);
        }

        public List<Top5VeiculosSeguro> DevolveTop5VeiculosSeguro(DateTime data, int idCliente)
        {
            VeiculosDal veiculosDal = new VeiculosDal();

            var dados = veiculosDal.DevolveTop5VeiculosSeguro(data, idCliente);
            // Copies each row into a new Top5VeiculosSeguro carrying only Matricula and
            // DataSeguro, keeping the count and order the Dal returned.
            List<Top5VeiculosSeguro> result = dados.Select(x => new Top5VeiculosSeguro()
            {
                Matricula = x.Matricula,
                DataSeguro = x.DataSeguro
            }).ToList();

            return result;
        }

        public List<Top5VeiculosInspecao> DevolveTop5VeiculosInspecao(DateTime data, int idCliente)
        {
            VeiculosDal veiculosDal = new VeiculosDal();

            var dados = veiculosDal.DevolveTop5VeiculosInspecao(data, idCliente);
            // Same projection for inspections, keeping Matricula and DataInspecao.
            List<Top5VeiculosInspecao> result = dados.Select(x => new Top5VeiculosInspecao()
            {
                Matricula = x.Matricula,
                DataInspecao = x.DataInspecao
            }).ToList();

            return result;
        }
    }
}
