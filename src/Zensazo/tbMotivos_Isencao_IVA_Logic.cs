/*
 * Builds the path to the tbMotivos_Isencao_IVA.sql query file and hands it, with the caller's
 * integer and text filters, to tbMotivos_Isencao_IVA_Dal, returning that list as is. The
 * parameterless constructor reads the Global_ConnectionZensazo configuration entry and maps the
 * query folder through HttpContext.Current, so it needs an active web request. The two-argument
 * constructor takes both values from the caller.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbMotivos_Isencao_IVA_Logic
    {
        private readonly string _pastaFicheirosSql;
        private readonly tbMotivos_Isencao_IVA_Dal _tbMotivosIsencaoIVADal;

        #region Construtores

        public tbMotivos_Isencao_IVA_Logic()
        {
            _tbMotivosIsencaoIVADal =
                new tbMotivos_Isencao_IVA_Dal(
                    new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
            _pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        }

        /// <summary>
        /// The folder is joined to the file name with no separator added, so pastaFicheiro must end
        /// with a slash: "C:/app/Querys/Zensazo/" gives
        /// "C:/app/Querys/Zensazo/tbMotivos_Isencao_IVA.sql".
        /// </summary>
        public tbMotivos_Isencao_IVA_Logic(string connectionStrings, string pastaFicheiro)
        {
            _tbMotivosIsencaoIVADal = new tbMotivos_Isencao_IVA_Dal(connectionStrings);
            _pastaFicheirosSql = pastaFicheiro;
        }

        #endregion

        #region Métodos
        /// <summary>
        /// Método para devolver motivos de isenção de IVA
        /// </summary>
        public List<tbMotivos_Isencao_IVA_Model> DevolveRegistos(int inCodigo, string teCodigo)
        {
            string queryPath = _pastaFicheirosSql + "tbMotivos_Isencao_IVA.sql";
            return _tbMotivosIsencaoIVADal.DevolveRegistos(inCodigo, teCodigo, queryPath);
        }
        #endregion

    }
}
