/*
 * Lists, adds, changes and deletes absence reasons through tbFuncionarios_Ausencias_Motivos_Dal.
 * Lookups take tbFuncionarios_Ausencias_Motivos.sql from the request-mapped folder.
 */
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System.Collections.Generic;
using System.Web;

namespace Logic.Zensazo
{
    public class tbFuncionarios_Ausencias_Motivos_Logic
    {
        /// <summary>
        /// Built during construction from the Global_ConnectionZensazo setting. Because the field
        /// is readonly, an instance keeps that connection for its lifetime.
        /// </summary>
        readonly tbFuncionarios_Ausencias_Motivos_Dal tbFuncionariosAusenciasMotivosDal = 
            new tbFuncionarios_Ausencias_Motivos_Dal(
                new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);

        /// <summary>
        /// Mapped from the current request, so instances need HttpContext.Current.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath(@"~/Querys/Zensazo/");

        /// <summary>
        /// inCodigo is the only filter, and the SQL file decides how it is applied.
        /// </summary>
        public List<tbFuncionarios_Ausencias_Motivos_Model> DevolveRegistos(int inCodigo)
        {
            var pesquisa = pastaFicheirosSql + @"tbFuncionarios_Ausencias_Motivos.sql";
            return tbFuncionariosAusenciasMotivosDal.DevolveRegistos(inCodigo, pesquisa);
        }

        public int AdicionaRegisto(tbFuncionarios_Ausencias_Motivos_Model model, out string saiM)
        {
            return tbFuncionariosAusenciasMotivosDal.AdicionaRegisto(model, out saiM);
        }

        public bool AlteraRegisto(tbFuncionarios_Ausencias_Motivos_Model model, out string saiM)
        {
            return tbFuncionariosAusenciasMotivosDal.AlteraRegisto(model, out saiM);
        }

        /// <summary>
        /// Deletes by code alone; the DAL's message comes back in saiM.
        /// </summary>
        public bool ApagaRegisto(int inCodigo, out string saiM)
        {
            return tbFuncionariosAusenciasMotivosDal.ApagaRegisto(inCodigo, out saiM);
        }
    }
}
