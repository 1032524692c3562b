/*
 * Fetches worked-time records for a list of document numbers by passing the list and the path of
 * tbTemposHorasTrabalhadas.sql to the data layer. When no HTTP request is current, the query
 * folder falls back to the application base directory. That makes the string constructor usable
 * outside a web request.
 */
using System;
using System.Collections.Generic;

using Dal.Zensazo;

using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;

using Model.Zensazo;

using System.Web;

namespace Logic.Zensazo
{
    public class tbTemposHorasTrabalhadas_Logic
    {
        #region Variaveis

        private tbTemposHorasTrabalhadas_Dal tbTemposHorasTrabalhadasDal;
        private readonly string pastaFicheirosSql = HttpContext.Current == null ? AppDomain.CurrentDomain.BaseDirectory + "Querys/Zensazo/" : HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        private readonly Configuracoes_Logic configuracoesLogic = new Configuracoes_Logic();
        private string con = "";

        #endregion

        /// <summary>
        /// Construtor por defeito da classe
        /// </summary>
        public tbTemposHorasTrabalhadas_Logic()
        {
            // The connection string is read from the Global_ConnectionZensazo entry and also kept
            // in con.
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbTemposHorasTrabalhadasDal = new tbTemposHorasTrabalhadas_Dal(con);
        }
        public tbTemposHorasTrabalhadas_Logic(string con)
        {
            this.con = con;
            tbTemposHorasTrabalhadasDal = new tbTemposHorasTrabalhadas_Dal(con);
        }

        /// <summary>
        /// Método que devolve a lista de tempos e horas efetivamente trabalhadas
        /// </summary>
        /// <returns>Model</returns> 
        public List<tbTemposHorasTrabalhadas_Model> DevolveRegistos(List<int> numeroDocumentos)
        {
            // numeroDocumentos is passed on unchecked, so how a null or empty list is handled
            // depends on tbTemposHorasTrabalhadas_Dal.
            string queryPath = pastaFicheirosSql + "tbTemposHorasTrabalhadas.sql";
            return tbTemposHorasTrabalhadasDal.DevolveRegistos(numeroDocumentos, queryPath);
        }
    }
}
