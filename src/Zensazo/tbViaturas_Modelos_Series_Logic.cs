/*
 * Lists, creates, updates and deletes tbViaturas_Modelos_Series records through
 * tbViaturas_Modelos_Series_Dal. Reads pass the code, marca, modelo, description and paging values
 * along with the path of tbViaturas_Modelos_Series.sql. Both fields are set by initializers during
 * construction, which needs an active HTTP request.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbViaturas_Modelos_Series_Logic
    {
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        /// <summary>
        /// The connection always comes from the "Global_ConnectionZensazo" configuration record.
        /// </summary>
        private tbViaturas_Modelos_Series_Dal tbViaturas_Modelos_Series_Dal =
            new tbViaturas_Modelos_Series_Dal(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic()
                .DevolveRegistoUnico("Global_ConnectionZensazo").Valor);

        public List<tbViaturas_Modelos_Series_Model> DevolveRegistos(int inCodigo,int inMarca,int inModelo, string teDescricao, int numeroPagina, int numeroRegistos)
        {
            var caminhoFicheiro = pastaFicheirosSql + "tbViaturas_Modelos_Series.sql";

            // The argument order changes at the DAL: the SQL file path goes between the
            // description and the paging values.
            return tbViaturas_Modelos_Series_Dal.DevolveRegistos(inCodigo,inMarca,inModelo, teDescricao, caminhoFicheiro, numeroPagina, numeroRegistos);
        }

        /// <summary>
        /// Returns the DAL's int result, while the update and delete methods report success as a
        /// bool.
        /// </summary>
        public int NovoViatura_Modelo_Serie(tbViaturas_Modelos_Series_Model modelo, out string saiMensagem)
        {

            return tbViaturas_Modelos_Series_Dal.NovoViatura_Modelo_Serie(modelo, out saiMensagem);
        }

        public bool AtualizaViatura_Modelo_Serie(tbViaturas_Modelos_Series_Model modelo, out string saiMensagem)
        {
            return tbViaturas_Modelos_Series_Dal.AtualizaViatura_Modelo_Serie(modelo, out saiMensagem);
        }

        /// <summary>
        /// Deletion uses the series code alone.
        /// </summary>
        public bool ApagaViatura_Modelo_Serie(int idSerie, out string saiMensagem)
        {
            return tbViaturas_Modelos_Series_Dal.ApagaViatura_Modelo_Serie(idSerie, out saiMensagem);
        }
    }
}
