/*
 * Lists service types by designation and id through the data layer, using tbTipo_Servico.sql over
 * the configured Zensazo connection.
 */
using System.Collections.Generic;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System.Web;

namespace Logic.Zensazo
{
    public class tbTipo_Servico_Logic
    {
        /// <summary>
        /// Created with each instance from the configured connection string.
        /// </summary>
        private tbTipo_Servico_Dal tbTipoServicoDal =
            new tbTipo_Servico_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        public List<tbTipo_Servico_Model> DevolveRegistos(string designacao, int id)
        {

            // The SQL file path is built per call from the folder mapped at construction.
            var ficheiroSql = pastaFicheirosSql + "tbTipo_Servico.sql";
            return tbTipoServicoDal.DevolveRegistos(designacao, id, ficheiroSql);
        }

    }
}
