/*
 * Gives the logic layer access to stored user groups. Each call is delegated to an
 * ITbGruposUtilizadoresDal, and models are converted between the logic and DAL forms with the
 * ToLogic and ToDal extension methods. Results, messages and ids from the DAL come back unchanged,
 * and this class adds no checks of its own.
 */
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using PortalDasOficinas.Dal.Repository.PortalDasOficinas.GruposUtilizadores;
using PortalDasOficinas.Logic.Model.PortalDasOficinas.GruposUtilizadores;
using PortalDasOficinas.Logic.Translates.PortalDasOficinas.GruposUtilizadores;
using System.Collections.Generic;

namespace PortalDasOficinas.Logic.Repository.PortalDasOficinas.GruposUtilizadores
{
    public class GruposUtilizadoresLogic : IGruposUtilizadoresLogic
    {
        /// <summary>
        /// Chosen once in a constructor and readonly, so an instance keeps the same connection
        /// string for its whole life.
        /// </summary>
        private readonly ITbGruposUtilizadoresDal _gruposUtilizadoresDal;

        /// <summary>
        /// Reads the connection string from the configuration record named
        /// "PortalOficinas_ConnectionPortalOficinas" at construction time. A later change to that
        /// record is not seen by this instance.
        /// </summary>
        public GruposUtilizadoresLogic()
        {
            _gruposUtilizadoresDal = new TbGruposUtilizadoresDal(new Configuracoes_Logic().DevolveRegistoUnico("PortalOficinas_ConnectionPortalOficinas").Valor);
        }

        public GruposUtilizadoresLogic(string connectionString)
        {
            _gruposUtilizadoresDal = new TbGruposUtilizadoresDal(connectionString);
        }

        public List<GruposUtilizadoresModel> DevolveTodos()
        {
            return _gruposUtilizadoresDal.DevolveTodos().ToLogic();
        }

        public GruposUtilizadoresModel DevolveRegistoPeloId(int id)
        {
            return _gruposUtilizadoresDal.DevolveRegistoPeloId(id).ToLogic();

        }

        public bool AdicionaRegisto(GruposUtilizadoresModel modelo, out string saiMensagem, out int saiId)
        {
            return _gruposUtilizadoresDal.AdicionaRegisto(modelo.ToDal(), out saiMensagem, out saiId);
        }

        public bool AlteraRegisto(GruposUtilizadoresModel modelo, out string saiMensagem, out int saiId)
        {
            return _gruposUtilizadoresDal.AlteraRegisto(modelo.ToDal(), out saiMensagem, out saiId);
        }
        public bool ApagaRegisto(int id, out string saiMensagem, out int saiId)
        {
            return _gruposUtilizadoresDal.ApagaRegisto(id, out saiMensagem, out saiId);
        }
        public bool VerificaSeExiste(int id, string designacao)
        {
            return _gruposUtilizadoresDal.VerificaSeExiste(id, designacao);
        }

    }
}
