/*
 * Stores and queries links between local user names and external login providers by forwarding
 * every call to an ITbUtilizadoresLoginsExternosDal. Records can be found by provider and external
 * key, or by provider and user name. Deletion and existence checks use the user name and provider
 * pair. Models go through ToDal and ToLogic, and results, messages and ids are returned unchanged.
 */
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using PortalDasOficinas.Dal.Repository.PortalDasOficinas.Utilizadores;
using PortalDasOficinas.Logic.Model.PortalDasOficinas.Utilizadores;
using PortalDasOficinas.Logic.Translates.PortalDasOficinas.Utilizadores;
using ZenreDex.Logic.Repository.ZenreDex.Utilizadores;
using System.Collections.Generic;

namespace PortalDasOficinas.Logic.Repository.PortalDasOficinas.Utilizadores
{
    public class UtilizadoresLoginsExternosLogic : IUtilizadoresLoginsExternosLogic
    {
        private readonly ITbUtilizadoresLoginsExternosDal _utilizadoresLoginsExternosDal;

        public UtilizadoresLoginsExternosLogic()
        {
            // The parameterless form reads the connection string once from the configuration
            // record "PortalOficinas_ConnectionPortalOficinas".
            _utilizadoresLoginsExternosDal = new TbUtilizadoresLoginsExternosDal(new Configuracoes_Logic().DevolveRegistoUnico("PortalOficinas_ConnectionPortalOficinas").Valor);
        }

        public UtilizadoresLoginsExternosLogic(string connectionString)
        {
            _utilizadoresLoginsExternosDal = new TbUtilizadoresLoginsExternosDal(connectionString);
        }

        public List<UtilizadoresLoginsExternosModel> DevolveTodos()
        {
            return _utilizadoresLoginsExternosDal.DevolveTodos().ToLogic();
        }

        public List<UtilizadoresLoginsExternosModel> DevolveRegistoPeloUtilizador(string utilizador)
        {
            return _utilizadoresLoginsExternosDal.DevolveRegistoPeloUtilizador(utilizador).ToLogic();
        }
        
        /// <summary>
        /// Looks up a record by provider plus the key stored for that login, and returns a single
        /// model rather than a list.
        /// </summary>
        public UtilizadoresLoginsExternosModel DevolveRegistoPeloFornecedorLogin(string fornecedorLogin, string chaveLogin)
        {
            return _utilizadoresLoginsExternosDal.DevolveRegistoPeloFornecedorLogin(fornecedorLogin, chaveLogin).ToLogic();
        }

        public UtilizadoresLoginsExternosModel DevolveRegistoPeloFornecedorLoginUtilizador(string fornecedorLogin,string utilizador)
        {
            return _utilizadoresLoginsExternosDal.DevolveRegistoPeloFornecedorLoginUtilizador(fornecedorLogin, utilizador).ToLogic();
        }

        public bool AdicionaRegisto(UtilizadoresLoginsExternosModel modelo, out string saiMensagem, out int saiId)
        {
            return _utilizadoresLoginsExternosDal.AdicionaRegisto(modelo.ToDal(), out saiMensagem, out saiId);
        }

        /// <summary>
        /// Deletes by user name and provider, the same pair that VerificaSeExiste takes. The
        /// argument order here puts the user name first, unlike
        /// DevolveRegistoPeloFornecedorLoginUtilizador, which takes the provider first.
        /// </summary>
        public bool ApagaRegisto(string utilizador, string fornecedorLogin, out string saiMensagem, out int saiId)
        {
            return _utilizadoresLoginsExternosDal.ApagaRegisto(utilizador,fornecedorLogin, out saiMensagem, out saiId);
        }

        public bool VerificaSeExiste(string utilizador, string fornecedorLogin)
        {
            return _utilizadoresLoginsExternosDal.VerificaSeExiste(utilizador, fornecedorLogin);
        }
    }
}
