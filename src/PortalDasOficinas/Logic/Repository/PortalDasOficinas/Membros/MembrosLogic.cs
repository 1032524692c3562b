/*
 * Reads and writes members through an ITbMembrosDal, translating models with ToLogic and ToDal.
 * Each method forwards its arguments and returns the DAL's result and out values as they come.
 */
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using PortalDasOficinas.Dal.Repository.PortalDasOficinas.Membros;
using PortalDasOficinas.Logic.Model.PortalDasOficinas.Membros;
using PortalDasOficinas.Logic.Translates.PortalDasOficinas.Membros;
using System.Collections.Generic;

namespace PortalDasOficinas.Logic.Repository.PortalDasOficinas.Membros
{
    public class MembrosLogic : IMembrosLogic
    {
        private readonly ITbMembrosDal _membrosDal;

        public MembrosLogic()
        {
            // The parameterless form looks up the connection string in the configuration record
            // "PortalOficinas_ConnectionPortalOficinas". The other constructor lets a caller
            // supply one directly.
            _membrosDal = new TbMembrosDal(new Configuracoes_Logic().DevolveRegistoUnico("PortalOficinas_ConnectionPortalOficinas").Valor);
        }

        public MembrosLogic(string connectionString)
        {
            _membrosDal = new TbMembrosDal(connectionString);
        }

        public List<MembrosModel> DevolveTodos()
        {
            return _membrosDal.DevolveTodos().ToLogic();
        }

        public MembrosModel DevolveRegistoPeloId(int id)
        {
           return _membrosDal.DevolveRegistoPeloId(id).ToLogic();
        }

        public bool AdicionaRegisto(MembrosModel modelo, out string saiMensagem, out int saiId)
        {
            return _membrosDal.AdicionaRegisto(modelo.ToDal(), out saiMensagem, out saiId);
        }

        public bool AlteraRegisto(MembrosModel modelo, out string saiMensagem, out int saiId)
        {
            return _membrosDal.AlteraRegisto(modelo.ToDal(), out saiMensagem, out saiId);
        }
        public bool ApagaRegisto(int id, out string saiMensagem, out int saiId)
        {
            // The result is held in a local only to be returned. The outcome and out values are
            // exactly those of the DAL delete.
            var resultado = _membrosDal.ApagaRegisto(id, out saiMensagem, out saiId);

            return resultado;
        }
    }
}
