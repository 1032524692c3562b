/*
 * Exposes Campanhas operations by delegating each call to an ITbCampanhasDal. Translate converts
 * between the DAL's types and CampanhasModel in both directions. The DAL instance is fixed at
 * construction and shared by every method. Write operations pass the DAL's success flag, message
 * and id through unchanged.
 */
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using ZenreDex.Dal.Model.ZenreDex.Campanhas;
using ZenreDex.Dal.Repository.ZenreDex.Clientes;
using PortalDasOficinas.Logic.Translates.PortalDasOficinas.Clientes;
using PortalDasOficinas.Dal.Repository.PortalDasOficinas.Movimentos;
using System.Collections.Generic;

namespace ZenreDex.Dal.Repository.ZenreDex.Movimentos
{
    public class CampanhasLogic : ICampanhasLogic
    {
        private readonly ITbCampanhasDal _campanhasDal;

        /// <summary>
        /// Without an argument, the connection string is the Valor of the configuration record
        /// "PortalOficinas_ConnectionPortalOficinas", read once at construction.
        /// </summary>
        public CampanhasLogic()
        {
            _campanhasDal = new TbCampanhasDal(new Configuracoes_Logic().DevolveRegistoUnico("PortalOficinas_ConnectionPortalOficinas").Valor);
        }
        public CampanhasLogic(string connectionString)
        {
            _campanhasDal = new TbCampanhasDal(connectionString);
        }

        public List<CampanhasModel> DevolveTodos(int idMembro)
        {
            return Translate.ToLogic(_campanhasDal.DevolveTodos(idMembro));
        }
        public CampanhasModel DevolveRegistoPeloId(int id)
        {
            return Translate.ToLogic(_campanhasDal.DevolveRegistoPeloId(id));
        }
        public bool AdicionaRegisto(CampanhasModel modelo, out string saiMensagem, out int saiId)
        {
            return _campanhasDal.AdicionaRegisto(Translate.ToDal(modelo), out saiMensagem, out saiId);
        }
        public bool AlteraRegisto(CampanhasModel modelo, out string saiMensagem, out int saiId)
        {
            return _campanhasDal.AlteraRegisto(Translate.ToDal(modelo), out saiMensagem, out saiId);
        }
        /// <summary>
        /// The returned flag, message and id come straight from the DAL's ApagaRegisto call.
        /// </summary>
        public bool ApagaRegisto(int id, out string saiMensagem, out int saiId)
        {
            var existente = DevolveRegistoPeloId(id);

            var retorno = _campanhasDal.ApagaRegisto(id, out saiMensagem, out saiId);

            return retorno;
        }

    }
}
