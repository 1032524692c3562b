using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    /// <summary>
    /// Business layer for tyre brands; read-only with paging.
    /// </summary>
    public class tbPneus_Marcas_Logic
    {
        #region Variaveis

        private tbPneus_Marcas_Dal tbPneus_MarcasDal;
        /// <summary>
        /// Requires HttpContext.Current when the object is created.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        #endregion

        /// <summary>
        /// Construtor por defeito da classe
        /// </summary>
        public tbPneus_Marcas_Logic()
        {
            tbPneus_MarcasDal = new tbPneus_Marcas_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbPneus_Marcas_Logic(string con)
        {
            tbPneus_MarcasDal = new tbPneus_Marcas_Dal(con);
        }

        /// <summary>
        /// Devolve os registos da BD
        /// </summary>
        /// <param name="id">Id da marca</param>
        /// <param name="descricao">Descrição da marca</param>
        /// <param name="pagina">Página atual</param>
        /// <param name="numeroRegistos">Quantidade de registos por página</param>
        /// <returns>Lista de tbPneus_Marcas_Model</returns>
        public List<tbPneus_Marcas_Model> DevolveRegistos(int id, string descricao, int? pagina, int? numeroRegistos)
        {
            // Null page and page size are passed through unchanged to the data layer.
            string queryPath = pastaFicheirosSql + "tbPneus_Marcas.sql";
            return tbPneus_MarcasDal.DevolveRegistos(id, descricao, pagina, numeroRegistos, queryPath);
        }
    }
}
