/*
 * Wraps tbEntidades_Garantias_Dal with list, add, update and delete calls. Lookups add the path of
 * tbEntidades_Garantias.sql, and the other calls pass the model or code straight through, with the
 * DAL's message returned in the out parameter.
 */
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System.Collections.Generic;
using System.Web;

namespace Logic.Zensazo
{
    public class tbEntidades_Garantias_Logic
    {
        tbEntidades_Garantias_Dal tbEntidadesGarantiasDal;

        /// <summary>
        /// The query folder is always mapped from HttpContext.Current, so even the constructor that
        /// takes a connection string needs a current request.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath(@"~/Querys/Zensazo/");
        string con = "";
        public tbEntidades_Garantias_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbEntidadesGarantiasDal = new tbEntidades_Garantias_Dal(con);
        }

        public tbEntidades_Garantias_Logic(string con)
        {
            this.con = con;
            tbEntidadesGarantiasDal = new tbEntidades_Garantias_Dal(con);
        }

        public List<tbEntidades_Garantias_Model> DevolveRegistos(int inCodigo)
        {
            var pesquisa = this.pastaFicheirosSql + @"tbEntidades_Garantias.sql";
            return tbEntidadesGarantiasDal.DevolveRegistos(inCodigo, pesquisa);
        }

        public int AdicionaRegisto(tbEntidades_Garantias_Model modelo, out string saiMensagem)
        {
            return tbEntidadesGarantiasDal.AdicionaRegisto(modelo, out saiMensagem);
        }

        public bool AtualizaRegisto(tbEntidades_Garantias_Model modelo, out string saiMensagem)
        {
            return tbEntidadesGarantiasDal.AtualizaRegisto(modelo, out saiMensagem);
        }

        /// <summary>
        /// Returns whatever the DAL reports for the delete, with its message in saiM.
        /// </summary>
        public bool ApagaRegisto(int inCodigo, out string saiM)
        {
            return tbEntidadesGarantiasDal.ApagaRegisto(inCodigo, out saiM);
        }

    }
}
