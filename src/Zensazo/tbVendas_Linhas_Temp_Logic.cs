/*
 * Passes temporary sales lines straight to their data layer to add, read, change and delete them,
 * with no stock handling. Before each insert it reads the
 * Global_TabelasLinhas_ExecutaProcedureNULL setting and hands the flag to the data layer.
 */
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Model.Zensazo;
using System.Collections.Generic;
using System.Web;

namespace Logic.Zensazo
{
    /// <summary>
    /// Description: tbVendas_Linhas_Temp_Logic
    /// </summary>
    public class tbVendas_Linhas_Temp_Logic
    {
        private tbVendas_Linhas_Temp_Dal tbVendas_Linhas_TempDal;
        /// <summary>
        /// HttpContext.Current is read with no null check. Because field initializers run for both
        /// constructors, an instance can only be created while a web request is active.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        private readonly Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic configuracoesLogic = new Logic.GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic();
        public tbVendas_Linhas_Temp_Logic()
        {
            // Uses the Global_ConnectionZensazo setting as the connection string.
            tbVendas_Linhas_TempDal = new tbVendas_Linhas_Temp_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }
        
        public tbVendas_Linhas_Temp_Logic(string con)
        {
            tbVendas_Linhas_TempDal = new tbVendas_Linhas_Temp_Dal(con);
        }

        public List<int> AdicionaLinha(List<tbVendas_Linhas_Temp_Model> modelo, out string saiMensagem)
        {
            // bool.Parse throws if the stored value is not "True" or "False"; this check does not
            // depend on a web request being present.
            var executaProcedureNULL = (bool.Parse(configuracoesLogic.DevolveRegistoUnico("Global_TabelasLinhas_ExecutaProcedureNULL").Valor));
            return tbVendas_Linhas_TempDal.AdicionaLinha(modelo, executaProcedureNULL, out saiMensagem);
        }

        public List<tbVendas_Linhas_Temp_Model> DevolveRegistos(int inDocumento_Numero, string teDocumento_Tipo)
        {
            string caminhoSql = pastaFicheirosSql + "tbVendas_Linhas_Temp.sql";
            // Reads the lines of one document using the tbVendas_Linhas_Temp.sql query file.
            return tbVendas_Linhas_TempDal.DevolveRegistos(inDocumento_Numero, teDocumento_Tipo, caminhoSql);
        }

        /// <summary>
        /// The whole list is sent in one call. apagaSeQuantidadeZero is handed on unchanged.
        /// </summary>
        public bool AlteraLinha(List<tbVendas_Linhas_Temp_Model> modelo, bool apagaSeQuantidadeZero, out string saiMensagem)
        {
            return tbVendas_Linhas_TempDal.AlteraLinha(modelo, apagaSeQuantidadeZero, out saiMensagem);
        }


        public bool ApagaLinha(tbVendas_Linhas_Temp_Model modelo, out string saiMensagem)
        {
            return tbVendas_Linhas_TempDal.ApagaLinha(modelo, out saiMensagem);
        }

        public List<int> AdicionaLinha_Diversos(List<tbVendas_Linhas_Temp_Model> modelo, out string saiMensagem)
        {
            var executaProcedureNULL = (bool.Parse(configuracoesLogic.DevolveRegistoUnico("Global_TabelasLinhas_ExecutaProcedureNULL").Valor));
            return tbVendas_Linhas_TempDal.AdicionaLinha_Diversos(modelo, executaProcedureNULL, out saiMensagem);
        }
    }
}
