/*
 * Wraps the incident DAL and keeps a history trail beside it. Creating an incident always writes a
 * history entry with the new id and state. Updating reads the stored incident first and writes an
 * entry only when the state changes. History writes ignore their own result and message, so the
 * returned bool reflects only the incident call. The top-10 queries copy the DAL rows into fresh
 * model objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Dal.Devolucoes;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Devolucoes;

namespace Logic.Devolucoes
{
    public class tbWeb_DIncidencias_Logic
    {
        /// <summary>
        /// The DAL connection string is the Valor of the Global_ConnectionGestoc record, fetched
        /// per instance.
        /// </summary>
        private readonly tbWeb_DIncidencias_Dal tbWebDIncidenciasDal = new tbWeb_DIncidencias_Dal(
            new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        public List<tbWeb_DIncidencias_Model> DevolveRegistos(int id, int tipoIncidencia, int numeroDocumento, string tipoDocumento, string referencia, int estado, int motivo, int cliente, DateTime dataIni, DateTime dataFim, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            return tbWebDIncidenciasDal.DevolveRegistos(id, tipoIncidencia, numeroDocumento, tipoDocumento, referencia, estado, motivo, cliente, dataIni, dataFim, pagina, numeroRegistos, out totalRegistos);
        }

        public bool NovaIncidencia(tbWeb_DIncidencias_Model model, out string saiMensagem, out int idIncidencia)
        {
            bool ret = tbWebDIncidenciasDal.NovaIncidencia(model, out saiMensagem, out idIncidencia);

            //Insere registo no histórico
            tbWeb_DHistoricoIncidencias_Logic tbWebDHistoricoIncidenciasLogic = new tbWeb_DHistoricoIncidencias_Logic();
            // The history entry is written even when ret is false, using whatever idIncidencia the
            // DAL set. Creator and modifier are both model.UtilizadorAlteracao, and both dates
            // take the local DateTime.Now.
            tbWeb_DHistoricoIncidencias_Model modelHistorico = new tbWeb_DHistoricoIncidencias_Model
            {
                IdIncidencia = idIncidencia
                ,Estado = model.Estado
                ,DataCriacao = DateTime.Now
                ,UtilizadorCriacao = model.UtilizadorAlteracao
                ,DataAlteracao = DateTime.Now
                ,UtilizadorAlteracao = model.UtilizadorAlteracao
            };
            // Discarding the message means a failed history insert does not change the result.
            tbWebDHistoricoIncidenciasLogic.NovoRegisto(modelHistorico, out _);

            return ret;
        }

        public bool AlteraIncidencia(tbWeb_DIncidencias_Model model, out string saiMensagem)
        {
            // Looks up the stored row by id, with every other filter set to 0, an empty string or
            // DateTime.MinValue and no paging; First throws if the DAL returns no row for
            // model.Id.
            tbWeb_DIncidencias_Model incidenciaAntigo = tbWebDIncidenciasDal.DevolveRegistos(model.Id, 0, 0, string.Empty, string.Empty, 0, 0, 0, DateTime.MinValue, DateTime.MinValue,null, null,out _).First();
            // The old row is read before the update, so its state can still be compared
            // afterwards.
            bool ret= tbWebDIncidenciasDal.AlteraIncidencia(model, out saiMensagem);
            tbWeb_DHistoricoIncidencias_Logic tbWebDHistoricoIncidenciasLogic = new tbWeb_DHistoricoIncidencias_Logic();
            // History is written whenever the state differs, even if the update itself returned
            // false.
            if (incidenciaAntigo.Estado != model.Estado)
            {
                //Insere registo no histórico porque estado é diferente
                tbWeb_DHistoricoIncidencias_Model modelHistorico = new tbWeb_DHistoricoIncidencias_Model
                {
                    IdIncidencia = model.Id
                    ,Estado = model.Estado
                    ,DataCriacao = DateTime.Now
                    ,UtilizadorCriacao = model.UtilizadorAlteracao
                    ,DataAlteracao = DateTime.Now
                    ,UtilizadorAlteracao = model.UtilizadorAlteracao
                };
                tbWebDHistoricoIncidenciasLogic.NovoRegisto(modelHistorico, out _);
            }
            return ret;
        }

        public bool ApagaIncidencia(int id, out string saiMensagem)
        {
            return tbWebDIncidenciasDal.ApagaIncidencia(id, out saiMensagem);
        }

        public List<IncidenciasTopArtigosModel> DevolveTop10ArtigosIncidentes()
        {
            List<IncidenciasTopArtigosModel> lista = tbWebDIncidenciasDal.DevolveTop10ArtigosIncidentes();

            // Builds new objects carrying DescricaoArtigo, IdArtigo and Incidencias from each DAL
            // row, in the same order.
            List<IncidenciasTopArtigosModel> ret = lista.Select(x => new IncidenciasTopArtigosModel {
                DescricaoArtigo=x.DescricaoArtigo, IdArtigo=x.IdArtigo, Incidencias=x.Incidencias
            }).ToList();

            return ret;
        }

        public List<IncidenciasTopMarcasModel> DevolveTop10MarcasIncidentes()
        {
            List<IncidenciasTopMarcasModel> lista = tbWebDIncidenciasDal.DevolveTop10MarcasIncidentes();

            // Does the same copy for brands, with DescricaoMarca, IdMarca and Incidencias, keeping
            // the order.
            List<IncidenciasTopMarcasModel> ret = lista.Select(x => new IncidenciasTopMarcasModel
            {
                DescricaoMarca=x.DescricaoMarca, IdMarca=x.IdMarca, Incidencias=x.Incidencias
            }).ToList();

            return ret;
        }

        public List<tbWeb_DIncidencias_Model> DevolvePreDevolucoesFornecedor(int idFornecedor, string tipoDocumento)
        {
            return tbWebDIncidenciasDal.DevolvePreDevolucoesFornecedor(idFornecedor, tipoDocumento);
        }
    }
}
