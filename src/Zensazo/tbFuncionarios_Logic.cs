/*
 * Searches, adds and updates employees by forwarding to a tbFuncionarios_Dal created with each
 * instance and bound to the Valor of the Global_ConnectionGestoc configuration record. Only the
 * search builds anything: the path of tbFuncionarios.sql.
 */
using System.Collections.Generic;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Dal.Gestoc;

namespace Logic.Zensazo
{
    public class tbFuncionarios_Logic
    {
        /// <summary>
        /// This is evaluated at object creation from HttpContext.Current, so an HTTP request must
        /// be in progress.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        Dal.Gestoc.tbFuncionarios_Dal tbFuncionariosDal = new Dal.Gestoc.tbFuncionarios_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        /// <summary>
        /// Every filter, including the nullable paging values and flags, is passed on in the same
        /// order, with the file path last.
        /// </summary>
        public List<tbFuncionarios_Model> DevolveRegistos(int idFuncionario, int inGrupo, string nomeFuncionario, int byFilial, bool? loInactivo, int? pagina, int? numeroRegistos, bool? loVendedor)
        {
            string fich = pastaFicheirosSql + "tbFuncionarios.sql";
            return tbFuncionariosDal.DevolveRegistos(idFuncionario, inGrupo, nomeFuncionario, byFilial, loInactivo, pagina, numeroRegistos, loVendedor, fich);
        }

        #region CRUD

        public int AdicionaRegisto(tbFuncionarios_Model model, out string saiM)
        {
            return tbFuncionariosDal.AdicionaRegisto(model, out saiM);
        }

        public bool AlteraRegisto(tbFuncionarios_Model model, out string saiM)
        {
            return tbFuncionariosDal.AlteraRegisto(model, out saiM);
        }

        #endregion

    }
}
