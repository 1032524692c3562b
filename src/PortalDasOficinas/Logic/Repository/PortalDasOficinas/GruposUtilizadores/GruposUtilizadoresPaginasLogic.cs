/*
 * Manages which controller pages belong to which user group. Each call is passed to an
 * ITbGruposUtilizadoresPaginasDal, with models converted through ToLogic and ToDal. No update
 * method is exposed, so changing a pairing means deleting it and adding a new one.
 */
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using PortalDasOficinas.Dal.Repository.PortalDasOficinas.GruposUtilizadores;
using PortalDasOficinas.Logic.Model.PortalDasOficinas.GruposUtilizadores;
using PortalDasOficinas.Logic.Translates.PortalDasOficinas.GruposUtilizadores;
using System.Collections.Generic;


namespace PortalDasOficinas.Logic.Repository.PortalDasOficinas.GruposUtilizadores
{
    public class GruposUtilizadoresPaginasLogic : IGruposUtilizadoresPaginasLogic
    {
        private readonly ITbGruposUtilizadoresPaginasDal _gruposUtilizadoresPaginasDal;

        public GruposUtilizadoresPaginasLogic()
        {
            // The connection string comes from the configuration record
            // "PortalOficinas_ConnectionPortalOficinas" and is read once, here.
            _gruposUtilizadoresPaginasDal = new TbGruposUtilizadoresPaginasDal(new Configuracoes_Logic().DevolveRegistoUnico("PortalOficinas_ConnectionPortalOficinas").Valor);
        }

        public GruposUtilizadoresPaginasLogic(string connectionString)
        {
            _gruposUtilizadoresPaginasDal = new TbGruposUtilizadoresPaginasDal(connectionString);
        }

        public List<GruposUtilizadoresPaginasModel> DevolveTodos()
        {
            return _gruposUtilizadoresPaginasDal.DevolveTodos().ToLogic();
        }

        public bool AdicionaRegisto(GruposUtilizadoresPaginasModel modelo, out string saiMensagem, out int saiId)
        {
            return _gruposUtilizadoresPaginasDal.AdicionaRegisto(modelo.ToDal(), out saiMensagem, out saiId);
        }

        /// <summary>
        /// A record is identified by the pair of group id and controller page name rather than by a
        /// single id. Both values are handed to the DAL as given.
        /// </summary>
        public bool ApagaRegisto(int idGrupoUtilizador, string controllerPagina, out string saiMensagem, out int saiId)
        {
            return _gruposUtilizadoresPaginasDal.ApagaRegisto(idGrupoUtilizador, controllerPagina, out saiMensagem, out saiId);
        }

    }
}
