/*
 * Records and reads user access history through one data-access object. The connection string
 * comes either from configuration or from the caller. Reads are paged and converted to models. A
 * new login entry is validated, given a fresh GUID id, and then passed to the data layer.
 */
using Dal.ZensazoOnline.Data.Utilizadores.Classes;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.GestocOnline.ValdaZo.Utilizadores.Interfaces;
using Logic.GestocOnline.Model.Utilizadores;
using Logic.GestocOnline.Translate.Utilizadores;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Logic.ZensazoOnline.DateTme.Utilizadores.Classes
{
    /// <summary>
    /// Logica com de manipulacao de registos para utilizacao na tabela tbUtilizadoresHistoricoAcessos.
    /// </summary>
    public class tbUtilizadoresHistoricoAcessos_Logic : ItbUtilizadoresHistoricoAcessos_Logic
    {
        /// <summary>
        /// Set only by the constructor that takes a connection string, and it stays empty with the
        /// parameterless one.
        /// </summary>
        private string _connectionString = "";
        private readonly tbUtilizadoresHistoricoAcessos_Dal _tbUtilizadoresHistoricoAcessosDal = null;

        /// <summary>
        /// Construtor.
        /// </summary>
        public tbUtilizadoresHistoricoAcessos_Logic()
        {
            
            // Reads the same configuration entry the user-group logic uses.
            _tbUtilizadoresHistoricoAcessosDal = new tbUtilizadoresHistoricoAcessos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazoOnline").Valor);
        }

        /// <summary>
        /// Construtor.
        /// </summary>
        public tbUtilizadoresHistoricoAcessos_Logic(string connectionStrings)
        {
            _connectionString = connectionStrings;
            _tbUtilizadoresHistoricoAcessosDal = new tbUtilizadoresHistoricoAcessos_Dal(_connectionString);
        }

        public List<UtilizadoresHistoricoAcesso_Model> DevolveRegistos(int numeroPagina, int numeroRegistos, string utilizador)
        {
             // The page number, page size and user filter go to the data layer unchanged, and
             // paging is done there.
             return _tbUtilizadoresHistoricoAcessosDal.DevolveRegistos(numeroPagina, numeroRegistos, utilizador).ToLogicObject();
        }

        public bool NovoLogLogin(UtilizadoresHistoricoAcesso_Model logLogin, out string saiMensagem)
        {
            //validação de erros
            var erros = new Auxiliar_Logic().ValidaErros("logLogin", logLogin);
            // When validation fails, no id is assigned and nothing is written.
            if (erros != null && erros.Any())
            {
                saiMensagem = erros.DevolveStringErros();
                return false;
            }

            // This runs after validation, so the caller's own Id is what gets validated. It is
            // then overwritten on the caller's object, which keeps the new id after the call
            // returns.
            logLogin.Id = Guid.NewGuid().ToString();
            // execução com base de dados
            return _tbUtilizadoresHistoricoAcessosDal.NovoLogLogin(logLogin.ToDalObject(), out saiMensagem);
        }
    }
}
