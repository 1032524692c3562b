/*
 * Builds the tbVidros_Tipos.sql path under the request's Querys/Gestoc folder and passes it,
 * together with the code and description filters, to a Dal created from the
 * Global_ConnectionGestoc connection string. Note that the code filter is passed as a string.
 */
using Model.Gestoc;
using System.Collections.Generic;

namespace Logic.Zensazo
{
    public class tbVidros_Tipos_Logic
    {
        private readonly Dal.Gestoc.tbVidros_Tipos_Dal tbVidros_TiposDal = new Dal.Gestoc.tbVidros_Tipos_Dal(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Gestoc/");

        public List<tbVidros_Tipos_Model> DevolveRegistos(string inCodigo, string teDescricao)
        {
            string ficheiroSql = pastaFicheirosSql + "tbVidros_Tipos.sql";
            return tbVidros_TiposDal.DevolveRegistos(inCodigo, teDescricao, ficheiroSql);
        }
    }
}
