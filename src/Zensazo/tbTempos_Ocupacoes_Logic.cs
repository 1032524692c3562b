/*
 * Passes reads and updates of work-time occupations to the data layer, adding the path of the SQL
 * file the read uses.
 */
using System.Collections.Generic;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System.Web;

namespace Logic.Zensazo
{
    /// <summary>
    /// Reads and updates occupations of work times through the shared Zensazo connection.
    /// </summary>
    public class tbTempos_Ocupacoes_Logic
    {
        /// <summary>
        /// The connection string is looked up in configuration each time an instance is created.
        /// </summary>
        private readonly tbTempos_Ocupacoes_Dal tbTemposOcupacoes_Dal =
            new tbTempos_Ocupacoes_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo")
                .Valor);

        /// <summary>
        /// HttpContext.Current is read here, so the class can only be created during a web request.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        public List<tbTempos_Ocupacoes_Model> DevolveRegistos(int inCodigo)
        {
            var ficheiroSql = pastaFicheirosSql + "tbTempos_Ocupacoes.sql";
            // The query file is tbTempos_Ocupacoes.sql in the mapped folder, filtered by inCodigo.
            return tbTemposOcupacoes_Dal.DevolveRegistos(inCodigo, ficheiroSql);
        }

        public bool AlteraRegistos(tbTempos_Ocupacoes_Model modelo, out string saiMensagem)
        {
            return tbTemposOcupacoes_Dal.AlteraRegisto(modelo, out saiMensagem);
        }
    }
}
