/*
 * Exposes stored user access history through an ITbUtilizadoresHistoricoAcessosDal: it lists all
 * entries, lists those for one user name, and adds new ones. It offers no update or delete. Models
 * are converted with ToLogic and ToDal on the way through.
 */
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using PortalDasOficinas.Dal.Repository.PortalDasOficinas.Utilizadores;
using PortalDasOficinas.Logic.Model.PortalDasOficinas.Utilizadores;
using PortalDasOficinas.Logic.Translates.PortalDasOficinas.Utilizadores;
using System.Collections.Generic;

namespace PortalDasOficinas.Logic.Repository.PortalDasOficinas.Utilizadores
{
    public class UtilizadoresHistoricoAcessosLogic : IUtilizadoresHistoricoAcessosLogic
    {
        private readonly ITbUtilizadoresHistoricoAcessosDal _utilizadoresHistoricoAcessosDal;

        public UtilizadoresHistoricoAcessosLogic()
        {            
            // The connection string is read once from the configuration record
            // "PortalOficinas_ConnectionPortalOficinas" when the object is built.
            _utilizadoresHistoricoAcessosDal = new TbUtilizadoresHistoricoAcessosDal(new Configuracoes_Logic().DevolveRegistoUnico("PortalOficinas_ConnectionPortalOficinas").Valor);
        }

        public UtilizadoresHistoricoAcessosLogic(string connectionString)
        {           
            _utilizadoresHistoricoAcessosDal = new TbUtilizadoresHistoricoAcessosDal(connectionString);
        }

        public List<UtilizadoresHistoricoAcessosModel> DevolveTodos()
        {
            return _utilizadoresHistoricoAcessosDal.DevolveTodos().ToLogic();
        }

        /// <summary>
        /// Returns a list for the given user name. The name is passed to the DAL without trimming
        /// or checks.
        /// </summary>
        public List<UtilizadoresHistoricoAcessosModel> DevolveRegistoPeloUtilizador(string utilizador)
        {
            return _utilizadoresHistoricoAcessosDal.DevolveRegistoPeloUtilizador(utilizador).ToLogic();
        }

        public bool AdicionaRegisto(UtilizadoresHistoricoAcessosModel modelo, out string saiMensagem, out int saiId)
        {
            return _utilizadoresHistoricoAcessosDal.AdicionaRegisto(modelo.ToDal(), out saiMensagem, out saiId);
        }
        
    }
}
