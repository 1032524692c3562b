/*
 * Lists tbLocalidades records by code and description with optional paging, using the
 * tbLocalidades.sql path. New records are created through NovaLocalidade, and both calls go to a
 * tbLocalidades_Dal created with each instance.
 */
using System.Collections.Generic;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Gestoc;
using Dal.Gestoc;

namespace Logic.Zensazo
{
    public class tbLocalidades_Logic
    {
        /// <summary>
        /// This is set in a field initializer, so creating the object requires a current HTTP
        /// request.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        private readonly tbLocalidades_Dal tbLocalidadesDal = new tbLocalidades_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        public List<tbLocalidades_Model> DevolveRegistos(int inCodigo, string teDescricao, int? pagina, int? numeroRegistos)
        {
            string ficheiroSql = pastaFicheirosSql + "tbLocalidades.sql";
            return tbLocalidadesDal.DevolveRegistos(inCodigo, teDescricao, pagina, numeroRegistos, ficheiroSql);
        }

        /// <summary>
        /// Returns the DAL's int as is, with its message in saiMensagem.
        /// </summary>
        public int NovaLocalidade(tbLocalidades_Model modelo, out string saiMensagem)
        {
            return tbLocalidadesDal.NovaLocalidade(modelo, out saiMensagem);
        }
    }
}
