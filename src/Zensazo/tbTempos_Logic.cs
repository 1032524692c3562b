using System.Collections.Generic;
using System.Linq;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System.Web;
using System;

namespace Logic.Zensazo
{

    /// <summary>
    /// Business rules for work-time entries: a worker may have at most one open entry, and it is
    /// closed at the new entry's start time before the new one is inserted.
    /// </summary>
    public class tbTempos_Logic
    {
        private tbTempos_Dal tbTempos_Dal = new tbTempos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);

        /// <summary>
        /// Resolved through HttpContext.Current, so constructing this class outside an ASP.NET
        /// request fails.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        /// <summary>
        /// Método para devolver tempos de um um operador dentro de uma data
        /// </summary>
        /// <param name="idOperador">codigo do operador</param>
        /// <param name="dataIni">Data de inicio</param>
        /// <param name="dataFim">Data de fim</param>
        /// <returns></returns>
        public List<tbTempos_Model> DevolveRegistos(int idOperador, DateTime dataIni, DateTime dataFim, string tipoDocumento, int numeroDocumento, bool tempoAtivo)
        {
            // Both read methods share the same SQL file; only the DAL method called differs.
            string ficheiroSql = pastaFicheirosSql + "tbTempos.sql";

            return tbTempos_Dal.DevolveRegisto(idOperador, dataIni, dataFim, tipoDocumento, numeroDocumento, tempoAtivo, ficheiroSql);
        }

        /// <summary>
        /// Método para devolver tempos de um um operador dentro de uma data
        /// </summary>
        /// <param name="idOperador">codigo do operador</param>
        /// <param name="dataIni">Data de inicio</param>
        /// <param name="dataFim">Data de fim</param>
        /// <returns></returns>
        public List<tbTempos_Model> DevolveRegistosByDataInicio(int idOperador, DateTime dataIni, DateTime dataFim, string tipoDocumento, int numeroDocumento, bool tempoAtivo)
        {
            string ficheiroSql = pastaFicheirosSql + "tbTempos.sql";

            return tbTempos_Dal.DevolveRegistoByDataInicio(idOperador, dataIni, dataFim, tipoDocumento, numeroDocumento, tempoAtivo, ficheiroSql);
        }

        public bool AdicionaRegistos(tbTempos_Model modelo, out string saiMensagem)
        {

            // MinValue dates, empty document type and zero number mean no filter here, so this
            // asks only for entries still open for the worker.
            var tempoAberto = DevolveRegistos(modelo.inFuncionario, DateTime.MinValue, DateTime.MinValue, string.Empty, 0, true).ToList();
            // More than one open entry breaks the rule above; nothing is closed or inserted so the
            // data is left for manual inspection.
            if (tempoAberto.Count() > 1)
            {
                saiMensagem = "Erro Grave: Existe mais que um tempo para um funcionario!";
                return false;
            }

            if (tempoAberto.Count() == 1)
            {
                // The open entry ends exactly when the new one starts, so the times never overlap
                // or leave a gap.
                var fechaTempo = tbTempos_Dal.AlteraRegisto(tempoAberto.First(), modelo.dhInicio, out saiMensagem);
                if (!fechaTempo)
                {
                    // Overwrites any message from the DAL; the new entry is not inserted when
                    // closing fails.
                    saiMensagem = "Erro Grave: Erro ao fechar o tempo aberto!";
                    return false;
                }
            }

            // If this insert fails the previous entry stays closed, because the two steps are
            // separate calls.
            return tbTempos_Dal.AdicionaRegisto(modelo, out saiMensagem);
        }

        /// <summary>
        /// Same flow as AdicionaRegistos, optionally against the time-clock connection.
        /// </summary>
        public bool OfiAdicionaRegistos(tbTempos_Model modelo, bool ponto, out string saiMensagem)
        {
            // The field is set on each call, to the time-clock database when ponto is true and to
            // the main database otherwise, so an earlier call with ponto does not carry over.
            if (ponto)
            {
                tbTempos_Dal = new Dal.Zensazo.tbTempos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazoPonto").Valor);
            }
            else
                tbTempos_Dal = new tbTempos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);

            var tempoAberto = DevolveRegistos(modelo.inFuncionario, DateTime.MinValue, DateTime.MinValue, string.Empty, 0, true).ToList();
            if (tempoAberto.Count() > 1)
            {
                saiMensagem = "Erro Grave: Existe mais que um tempo para um funcionario!";
                return false;
            }

            if (tempoAberto.Count() == 1)
            {
                var fechaTempo = tbTempos_Dal.AlteraRegisto(tempoAberto.First(), modelo.dhInicio, out saiMensagem);
                if (!fechaTempo)
                {
                    saiMensagem = "Erro Grave: Erro ao fechar o tempo aberto!";
                    return false;
                }
            }

            return tbTempos_Dal.AdicionaRegisto(modelo, out saiMensagem);
        }


        public bool AlteraRegisto(tbTempos_Model modelo, out string saiMensagem)
        {
            // Passing null as the end time leaves closing out of the update.
            return tbTempos_Dal.AlteraRegisto(modelo, null, out saiMensagem);
        }

    }
}
