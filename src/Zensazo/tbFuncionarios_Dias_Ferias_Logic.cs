/*
 * Forwards reads, inserts, updates and deletes of tbFuncionarios_Dias_Ferias records to a DAL
 * created with each instance. Only the read adds anything: the path of
 * tbFuncionarios_Dias_Ferias.sql, which the DAL receives as its last argument.
 */
using System.Collections.Generic;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Dal.Gestoc;

namespace Logic.Zensazo
{
    public class tbFuncionarios_Dias_Ferias_Logic
    {
        /// <summary>
        /// This is resolved when the object is created, so construction throws if no HTTP request
        /// is current.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        Dal.Gestoc.tbFuncionarios_Dias_Ferias_Dal tbFuncionarios_Dias_FeriasDal = new Dal.Gestoc.tbFuncionarios_Dias_Ferias_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        public List<tbFuncionarios_Dias_Ferias_Model> DevolveRegistos(int inFuncionario, int inAno, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            string FicheiroSql = pastaFicheirosSql + "tbFuncionarios_Dias_Ferias.sql";
            return tbFuncionarios_Dias_FeriasDal.DevolveRegistos(inFuncionario, inAno, pagina, numeroRegistos, out totalRegistos, FicheiroSql);
        }

        public bool InsereRegisto(tbFuncionarios_Dias_Ferias_Model model, out string saiMensagem)
        {
            return tbFuncionarios_Dias_FeriasDal.InsereRegisto(model, out saiMensagem);
        }

        public bool AlteraRegisto(tbFuncionarios_Dias_Ferias_Model model, out string saiMensagem)
        {
            return tbFuncionarios_Dias_FeriasDal.AlteraRegisto(model, out saiMensagem);
        }

        /// <summary>
        /// Deletion is keyed by employee and year together, the same pair the read filters on.
        /// </summary>
        public bool ApagaRegisto(int inFuncionario, int inAno, out string saiMensagem)
        {
            return tbFuncionarios_Dias_FeriasDal.ApagaRegisto(inFuncionario, inAno, out saiMensagem);
        }
    }
}
