/*
 * Lists, creates, updates and deletes tbViaturas_Modelos records through tbViaturas_Modelos_Dal.
 * That DAL is built in a field initializer from the "Global_ConnectionZensazo" configuration
 * record, and reads use tbViaturas_Modelos.sql.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbViaturas_Modelos_Logic
    {
        /// <summary>
        /// Read from HttpContext.Current during construction, so instances can only be created
        /// during an HTTP request.
        /// </summary>
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");

        private tbViaturas_Modelos_Dal tbViaturas_ModelosDal =
            new tbViaturas_Modelos_Dal(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic()
                .DevolveRegistoUnico("Global_ConnectionZensazo").Valor);

        public List<tbViaturas_Modelos_Model> DevolveRegistos(int inCodigo, string teDescricao,int inMarca, int numeroPagina, int numeroRegistos)
        {
            var caminhoFicheiro = pastaFicheirosSql + "tbViaturas_Modelos.sql";

            // inMarca is passed after the description and before the SQL file path, and the paging
            // values come last.
            return tbViaturas_ModelosDal.DevolveRegistos(inCodigo, teDescricao,inMarca, caminhoFicheiro, numeroPagina, numeroRegistos);
        }

        public int NovoViatura_Modelo(tbViaturas_Modelos_Model modelo, out string saiMensagem)
        {

            return tbViaturas_ModelosDal.NovoViatura_Modelo(modelo, out saiMensagem);
        }

        public bool AtualizaViatura_Modelo(tbViaturas_Modelos_Model modelo, out string saiMensagem)
        {
            return tbViaturas_ModelosDal.AtualizaViatura_Modelo(modelo, out saiMensagem);
        }
        /// <summary>
        /// Deletion takes only the model's id, and saiMensagem carries the DAL's message.
        /// </summary>
        public bool ApagaViatura_Modelo( int idModelo, out string saiMensagem)
        {
            return tbViaturas_ModelosDal.ApagaViatura_Modelo(idModelo, out saiMensagem);
        }
    }
}
