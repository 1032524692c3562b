/*
 * Reads operator records and checks operator passwords through tbOperadores_Dal, using the
 * tbOperadores.sql query under the web application's Querys/GestocSistema folder. An instance
 * starts on the Global_ConnectionGestoc connection or on one supplied by the caller.
 * DevolveDadosEmailOperador switches the instance to the Global_ConnectionGestocSistema
 * connection, and that switch persists for every later call on the same object.
 */
using System.Collections.Generic;
using Model.GestocSistema;
using Dal.GestocSistema;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;

namespace Logic.GestocSistema
{
    public class tbOperadores_Logic
    {
        private tbOperadores_Dal tbOperadoresDal;
        
        
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server
            .MapPath("~/Querys/GestocSistema/");

        private readonly Configuracoes_Logic configuracoesLogic = new Configuracoes_Logic();

        private string con = "";

        public tbOperadores_Logic()
        {
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
            tbOperadoresDal = new tbOperadores_Dal(con);
        }
        
        public tbOperadores_Logic(string con)
        {
            this.con = con;
            tbOperadoresDal = new tbOperadores_Dal(con);
        }
        #region Leitura Informação

        public List<tbOperadores_Model> DevolveRegistos(string nome, int byNumero, int byCodigo = 0)
        {
            var pastaFicheiroSql = pastaFicheirosSql + "tbOperadores.sql";

            return tbOperadoresDal.DevolveRegistos(nome,byNumero,byCodigo,pastaFicheiroSql);
        }
        
        public tbOperadores_Model DevolveRegistoValidaLogin(string teNome, string password, string nomeChaveConfiguracoes, bool validaPasswordAdmin, bool ignoraNome)
        {
            var pastaFicheiroSql = pastaFicheirosSql + @"tbOperadores.sql";
            var senhaAdministrador = "";

            // Looks up the administrator password under the caller-chosen configuration key only
            // when validaPasswordAdmin is true. Otherwise the Dal receives an empty string
            // together with the false flag.
            if (validaPasswordAdmin)
                senhaAdministrador = configuracoesLogic.DevolveRegistoUnico(nomeChaveConfiguracoes).Valor;
            return tbOperadoresDal.DevolveRegistoValidaLogin(teNome, password, senhaAdministrador, pastaFicheiroSql, validaPasswordAdmin, ignoraNome);
        }

        public DadosEmailOperadorModel DevolveDadosEmailOperador(int byNumero)
        {
            // Replaces both con and tbOperadoresDal. After this call, DevolveRegistos,
            // DevolveNomeOperador and the validation methods also use the
            // Global_ConnectionGestocSistema connection.
            con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestocSistema").Valor;
            tbOperadoresDal = new tbOperadores_Dal(con);
            return tbOperadoresDal.DevolveDadosEmailOperador(byNumero);
        }
        
        /// <summary>
        /// Uses whichever connection the instance currently holds and passes no query file path.
        /// </summary>
        public List<string> DevolveNomeOperador(List<int> numerosOperadores)
        {
            return tbOperadoresDal.DevolveNomeOperador(numerosOperadores);
        }
        
        #endregion

        #region Valida Senha

        public bool ValidaSenhaOperador(int byNumero, string password)
        {
            var pastaFicheiroSql = pastaFicheirosSql + @"tbOperadores.sql";
            
            return tbOperadoresDal.ValidaSenhaOperador(byNumero, password, pastaFicheiroSql);
        }

        #endregion
    }
}
