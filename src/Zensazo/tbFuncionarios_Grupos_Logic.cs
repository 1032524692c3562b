/*
 * Manages employee groups by forwarding reads, inserts, updates and deletes to a
 * tbFuncionarios_Grupos_Dal created with each instance. Reads add the path of
 * tbFuncionarios_Grupos.sql under the Querys/Gestoc folder of the web application.
 */
using System.Collections.Generic;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Dal.Gestoc;

namespace Logic.Zensazo
{
    public class tbFuncionarios_Grupos_Logic
    {
        /// <summary>
        /// This is mapped when the object is built, so creating it outside an HTTP request throws.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        Dal.Gestoc.tbFuncionarios_Grupos_Dal tbFuncionarios_GruposDal = new Dal.Gestoc.tbFuncionarios_Grupos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        public List<tbFuncionarios_Grupos_Model> DevolveRegistos(int inCodigo, string teDescricao)
        {
            string FicheiroSql = pastaFicheirosSql + "tbFuncionarios_Grupos.sql";
            return tbFuncionarios_GruposDal.DevolveRegistos(inCodigo, teDescricao, FicheiroSql);
        }

        /// <summary>
        /// Although named InsereRegisto here, this calls the DAL's AdicionaRegisto and passes back
        /// its int unchanged.
        /// </summary>
        public int InsereRegisto(tbFuncionarios_Grupos_Model model, out string saiM)
        {
            return tbFuncionarios_GruposDal.AdicionaRegisto(model, out saiM);
        }

        public bool AlteraRegisto(tbFuncionarios_Grupos_Model model, out string saiM)
        {
            return tbFuncionarios_GruposDal.AlteraRegisto(model, out saiM);
        }

        public bool ApagaRegisto(int inCodigo, out string saiM)
        {
            return tbFuncionarios_GruposDal.ApagaRegisto(inCodigo, out saiM);
        }
    }
}
