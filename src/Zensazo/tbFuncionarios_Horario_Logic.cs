/*
 * Reads, inserts and updates one employee's schedule rows through a tbFuncionarios_Horario_Dal
 * created with each instance. The read supplies the tbFuncionarios_Horario.sql path, and the
 * writes pass their model and out message straight through.
 */
using System.Collections.Generic;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Dal.Gestoc;

namespace Logic.Zensazo
{
    public class tbFuncionarios_Horario_Logic
    {
        /// <summary>
        /// This is resolved from the current HTTP request at construction, which throws if there is
        /// none.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        Dal.Gestoc.tbFuncionarios_Horario_Dal tbFuncionarios_Horario_Dal = new Dal.Gestoc.tbFuncionarios_Horario_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        public List<tbFuncionarios_Horario_Model> DevolveRegistos(int idFuncionario)
        {
            string fich = pastaFicheirosSql + "tbFuncionarios_Horario.sql";
            return tbFuncionarios_Horario_Dal.DevolveRegistos(idFuncionario, fich);
        }

        /// <summary>
        /// Returns the int produced by the DAL's AdicionaRegisto.
        /// </summary>
        public int InsereRegisto(tbFuncionarios_Horario_Model model, out string saiM)
        {
            return tbFuncionarios_Horario_Dal.AdicionaRegisto(model, out saiM);
        }

        public bool AlteraRegisto(tbFuncionarios_Horario_Model model, out string saiM)
        {
            return tbFuncionarios_Horario_Dal.AlteraRegisto(model, out saiM);
        }
    }
}
