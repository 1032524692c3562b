/*
 * Fetches occupancy data through OfiOcupacao_Dal, passing each query the path of its SQL file
 * under the same Querys/OfiMaster folder. The single DAL instance is built in a constructor from
 * either the configured "Global_ConnectionGestoc" connection or a caller-supplied one.
 */
using Dal.OfiMaster;
using Model.OfiMaster;
using System;
using System.Collections.Generic;
using System.Web;

namespace Logic.OfiMaster
{
    public class OfiOcupacao_Logic
    {
        private OfiOcupacao_Dal OfiOcupacaoDal;
        readonly string pastaFicheirosSql = HttpContext.Current == null ? AppDomain.CurrentDomain.BaseDirectory + "Querys/OfiMaster/" : HttpContext.Current.Server.MapPath("~/Querys/OfiMaster/");

        string con = "";
        public OfiOcupacao_Logic()
        {
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            OfiOcupacaoDal = new OfiOcupacao_Dal(con);
        }

        public OfiOcupacao_Logic(string con)
        {
            this.con = con;
            OfiOcupacaoDal = new OfiOcupacao_Dal(con);
        }

        /// <summary>
        /// inCodigo goes to the DAL unchanged together with the OfiDevolveOcupacao.sql path.
        /// </summary>
        public List<OfiOcupacao_Model> DevolveOcupacao(int inCodigo)
        {
            string caminhoFicheiroQuery = pastaFicheirosSql + "OfiDevolveOcupacao.sql";
            return OfiOcupacaoDal.DevolveOcupacao(inCodigo, caminhoFicheiroQuery);
        }

        /// <summary>
        /// Uses the DAL's generic DevolveRegistos with a different SQL file, OfiUltimaOcupacao.sql,
        /// and returns OfiUltimaOcupacao items rather than OfiOcupacao_Model.
        /// </summary>
        public List<OfiUltimaOcupacao> DevolveUltimaOcupacao(int funcionario)
        {
            string caminhoFicheiroQuery = pastaFicheirosSql + "OfiUltimaOcupacao.sql";
            return OfiOcupacaoDal.DevolveRegistos(funcionario, caminhoFicheiroQuery);
        }
    }
}
