/*
 * Lists, creates and deletes article characteristics by delegating to a data-access object.
 * Listing runs a query from an SQL file in the web app's query folder, while creating and deleting
 * take no file. Each constructor picks the connection, from configuration or from the caller.
 */
using System.Collections.Generic;
using System.Web;
using Model.Zensazo;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;

namespace Logic.Zensazo
{
    public class tbArtigos_Caracteristicas_Logic
    {
        Dal.Zensazo.tbArtigos_Caracteristicas_Dal tbArtigosCaracteristicasDal;
        /// <summary>
        /// Evaluated on every construction, including with an explicit connection, so a current
        /// HTTP request is required.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        public tbArtigos_Caracteristicas_Logic()
        {
            tbArtigosCaracteristicasDal = new tbArtigos_Caracteristicas_Dal(
                new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbArtigos_Caracteristicas_Logic(string con)
        {
            tbArtigosCaracteristicasDal = new tbArtigos_Caracteristicas_Dal(con);
        }
        public List<tbArtigos_Caracteristicas_Model> DevolveRegistos(int inNumero, int inArtigo, string teDescricao)
        {
            string ficheiroSql = pastaFicheirosSql + "tbArtigos_Caracteristicas.sql";
            return tbArtigosCaracteristicasDal.DevolveRegistos(inNumero, inArtigo, teDescricao, ficheiroSql);
        }

        public int NovoRegisto(tbArtigos_Caracteristicas_Model modelo, out string saiMensagem)
        {
            return tbArtigosCaracteristicasDal.NovoRegisto(modelo, out saiMensagem);
        }

        /// <summary>
        /// Deletes by record number alone; the outcome message comes back through saiM.
        /// </summary>
        public bool ApagaRegisto(int inNumero, out string saiM)
        {
            return tbArtigosCaracteristicasDal.ApagaRegisto(inNumero, out saiM);
        }
    }
}
