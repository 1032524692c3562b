/*
 * Manages employee absences through tbFuncionarios_Ausencias_Dal. It offers two paged searches
 * over tbFuncionarios_Ausencias.sql, plus add, change and delete calls that pass the model or code
 * straight through. The DAL and the folder are fixed at construction from the connection setting
 * and the current request, so a caller cannot supply a connection, and each instance needs
 * HttpContext.Current.
 */
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System;
using System.Collections.Generic;
using System.Web;

namespace Logic.Zensazo
{
    public class tbFuncionarios_Ausencias_Logic
    {
        readonly tbFuncionarios_Ausencias_Dal tbFuncionariosAusenciasDal = new tbFuncionarios_Ausencias_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);

        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath(@"~/Querys/Zensazo/");

        /// <summary>
        /// Paging, the date range and the approval and rejection filters go to the DAL as given. A
        /// null loAprovado or loRejeitado is passed as null, not as false.
        /// </summary>
        public List<tbFuncionarios_Ausencias_Model> DevolveRegistos(int inCodigo, int inFuncionario, int inMotivo,
            int pagina, int registosPPagina, DateTime dataInicio, DateTime dataFim, bool? loAprovado, 
            bool? loRejeitado)
        {
            var pesquisa = pastaFicheirosSql + @"tbFuncionarios_Ausencias.sql";
            return tbFuncionariosAusenciasDal.DevolveRegistos(inCodigo, inFuncionario, inMotivo, pagina, registosPPagina, dataInicio, dataFim, loAprovado, loRejeitado, pesquisa);
        }

        /// <summary>
        /// Takes the same parameters and SQL file as DevolveRegistos, but goes to the DAL's
        /// DevolveRegistosExisteAusencia.
        /// </summary>
        public List<tbFuncionarios_Ausencias_Model> DevolveRegistosExisteAusencia(int inCodigo, int inFuncionario, int inMotivo,
            int pagina, int registosPPagina, DateTime dataInicio, DateTime dataFim, bool? loAprovado,
            bool? loRejeitado)
        {
            var pesquisa = pastaFicheirosSql + @"tbFuncionarios_Ausencias.sql";
            return tbFuncionariosAusenciasDal.DevolveRegistosExisteAusencia(inCodigo, inFuncionario, inMotivo, pagina, 
                                                                            registosPPagina, dataInicio, dataFim, 
                                                                            loAprovado, loRejeitado, pesquisa);
        }

        /// <summary>
        /// Returns the DAL's integer result, with its message in saiM.
        /// </summary>
        public int AdicionaRegisto(tbFuncionarios_Ausencias_Model model, out string saiM)
        {
            return tbFuncionariosAusenciasDal.AdicionaRegisto(model, out saiM);
        }

        /// <summary>
        /// Forwards the model to the DAL and returns its result and message.
        /// </summary>
        public bool AlteraRegisto(tbFuncionarios_Ausencias_Model model, out string saiM)
        {
            return tbFuncionariosAusenciasDal.AlteraRegisto(model, out saiM);
        }

        /// <summary>
        /// Deletes by code alone; the DAL's message comes back in saiM.
        /// </summary>
        public bool ApagaRegisto(int inCodigo, out string saiM)
        {
            return tbFuncionariosAusenciasDal.ApagaRegisto(inCodigo, out saiM);
        }
    }
}
