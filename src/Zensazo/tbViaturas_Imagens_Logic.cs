/*
 * Looks up, inserts and deletes tbViaturas_Imagens records through one tbViaturas_Imagens_Dal
 * created in the constructor. Reads filter by the marca, modelo and serie codes and use
 * tbViaturas_Imagens.sql.
 */
using System.Collections.Generic;
using System.Web;
using Dal.Zensazo;
using Model.Zensazo;

namespace Logic.Zensazo
{
    public class tbViaturas_Imagens_Logic
    {
        private tbViaturas_Imagens_Dal tbViaturasImagens_Dal;
        readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        private string con = "";

        public tbViaturas_Imagens_Logic()
        {
            // The default constructor reads the "Global_ConnectionZensazo" configuration record on
            // every construction.
            con = new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor;
            tbViaturasImagens_Dal = new tbViaturas_Imagens_Dal(con);
        }

        public tbViaturas_Imagens_Logic(string con)
        {
            // Uses the given connection with no configuration lookup; the SQL folder still comes
            // from the current HTTP request.
            this.con = con;
            tbViaturasImagens_Dal = new tbViaturas_Imagens_Dal(con);
        }
        public List<tbViaturas_Imagens_Model> DevolveRegistos(int inMarca, int inModelo, int inSerie)
        {
            var caminhoFicheiro = pastaFicheirosSql + "tbViaturas_Imagens.sql";
            return tbViaturasImagens_Dal.DevolveRegistos(inMarca, inModelo, inSerie, caminhoFicheiro);
        }

        /// <summary>
        /// Returns the DAL's int result, while ApagaRegisto reports success as a bool.
        /// </summary>
        public int InsereRegisto(tbViaturas_Imagens_Model modelo, out string saiMensagem)
        {
            return tbViaturasImagens_Dal.InsereRegisto(modelo, out saiMensagem);
        }

        public bool ApagaRegisto(tbViaturas_Imagens_Model modelo, out string saiMensagem)
        {
            return tbViaturasImagens_Dal.ApagaRegisto(modelo, out saiMensagem);
        }
    }
}
