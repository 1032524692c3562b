using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;

namespace Logic.Zensazo
{
    /// <summary>
    /// Business layer for UN numbers linked to articles, with paged reads, inserts and deletes.
    /// </summary>
    public class tbNumero_ONU_Logic
    {
        #region Variaveis

        private tbNumero_ONU_Dal tbNumeroONU_Dal;
        /// <summary>
        /// Evaluated before either constructor, so construction outside a web request throws.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        #endregion

        /// <summary>
        /// Construtor por defeito da classe
        /// </summary>
        public tbNumero_ONU_Logic()
        {
            tbNumeroONU_Dal =
                new tbNumero_ONU_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }

        public tbNumero_ONU_Logic(string con)
        {
            tbNumeroONU_Dal = new tbNumero_ONU_Dal(con);
        }

        /// <summary>
        /// Devolve os registos da BD
        /// </summary>
        /// <param name="inArtigo">Identificador do artigo</param>
        /// <param name="teCodigo">Código da ONU</param>
        /// <param name="teDescricao">Descrição da ONU</param>
        /// <param name="pagina">Página atual</param>
        /// <param name="numeroRegistos">Quantidade de registos por página</param>
        /// <returns>Lista de tbNumero_ONU_Model</returns>
        public List<tbNumero_ONU_Model> DevolveRegistos(int inArtigo, string teCodigo,string teDescricao,int? pagina, int? numeroRegistos)
        {
            // Null page and page size are passed through unchanged to the data layer.
            string queryPath = pastaFicheirosSql + "tbNumero_ONU.sql";
            return tbNumeroONU_Dal.DevolveRegistos(inArtigo, teCodigo, teDescricao, pagina, numeroRegistos,queryPath);
        }

        /// <summary>
        /// Insere registo na BD
        /// </summary>
        /// <param name="modelo">tbNumero_ONU_Model</param>
        /// <param name="saiMensagem">variavel de saida com mensagem</param>
        /// <returns></returns>
        public bool NovoRegisto(tbNumero_ONU_Model modelo, out string saiMensagem)
        {
            // Success is returned as a bool and any message comes back through the out parameter.
            return tbNumeroONU_Dal.NovoRegisto(modelo, out saiMensagem);
        }

        /// <summary>
        /// Apaga registo da BD
        /// </summary>
        /// <param name="inArtigo">Identificador do artigo</param>
        /// <param name="saiMensagem">variavel de saida com mensagem</param>
        /// <returns></returns>
        public bool ApagaRegisto(int inArtigo, out string saiMensagem)
        {
            // Records are deleted by article identifier, not by UN code.
            return tbNumeroONU_Dal.ApagaRegisto(inArtigo, out saiMensagem);
        }
    }
}
