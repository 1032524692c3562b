using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    /// <summary>
    /// Business layer for insurers; read-only with paging.
    /// </summary>
    public class tbSeguradoras_Logic
    {
        #region Variaveis

        private tbSeguradoras_Dal tbSeguradorasDal;
        /// <summary>
        /// Requires HttpContext.Current when the object is created.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        #endregion

        /// <summary>
        /// Construtor por defeito da classe
        /// </summary>
        public tbSeguradoras_Logic()
        {
            tbSeguradorasDal = new tbSeguradoras_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbSeguradoras_Logic(string con)
        {
            tbSeguradorasDal = new tbSeguradoras_Dal(con);
        }

        /// <summary>
        /// Devolve os registos da BD
        /// </summary>
        /// <param name="id">Id da seguradora</param>
        /// <param name="descricao">Descrição da seguradora</param>
        /// <param name="pagina">Página atual</param>
        /// <param name="numeroRegistos">Quantidade de registos por página</param>
        /// <returns>Lista de tbSeguradoras_Model</returns>
        public List<tbSeguradoras_Model> DevolveRegistos(int id, string descricao, int? pagina, int? numeroRegistos)
        {
            // Null page and page size are passed through unchanged to the data layer.
            string queryPath = pastaFicheirosSql + "tbSeguradoras.sql";
            return tbSeguradorasDal.DevolveRegistos(id, descricao, pagina, numeroRegistos, queryPath);
        }
    }
}
