/*
 * Handles attachment-type records for the logic layer. It passes listing, lookup by id, insert,
 * update and delete to a tbTipoAnexos_Dal, using TipoAnexosTranslate to convert TipoAnexosModel
 * objects to data-layer objects and back. The connection string is either supplied by the caller
 * or read from the Global_ConnectionGestocOnline setting, and the data-layer object is built once
 * per instance.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Data.Configuracoes.Classes;
using Dal.GestocOnline.Data.TipoAnexos.Classes;
using Dal.GestocOnline.Data.TipoAnexos.Interfaces;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.GestocOnline.Data.TipoAnexos.Interfaces;
using Logic.GestocOnline.Model.TipoAnexos;
using Logic.GestocOnline.Translate.TipoAnexos;

namespace Logic.GestocOnline.Data.TipoAnexos.Classes
{
    public class TipoAnexosLogic : ITipoAnexosLogic
    {
        private readonly ItbTipoAnexos_Dal _tbTipoAnexosDal;
        private string _connectionString = "";
        public TipoAnexosLogic()
        {
            // The setting is read twice, through two separate Configuracoes_Logic instances, once
            // for the data-layer object and once for the stored string.
            _tbTipoAnexosDal = new tbTipoAnexos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestocOnline").Valor);
            _connectionString = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestocOnline").Valor;
        }
        public TipoAnexosLogic(string connectionStrings)
        {
            // Lets callers choose the database without going through the settings file.
            _connectionString = connectionStrings;
            _tbTipoAnexosDal = new tbTipoAnexos_Dal(_connectionString);
        }
        public List<TipoAnexosModel> DevolveRegistos(int id, string nome)
        {
            // Any filtering by id and nome happens in the data layer; here the resulting rows are
            // only translated into models.
            return TipoAnexosTranslate.ToLogicObject(_tbTipoAnexosDal.DevolveRegistos(id,nome));
        }

        public TipoAnexosModel DevolveRegistoPorId(int id)
        {
            return TipoAnexosTranslate.ToLogicObject(_tbTipoAnexosDal.DevolveRegistosPorId(id));
        }

        public bool NovoRegisto(TipoAnexosModel documento, out string saiMensagem, out int saiId)
        {
            // The data layer fills saiMensagem and saiId, and its boolean result is returned
            // unchanged.
            return _tbTipoAnexosDal.NovoRegisto(TipoAnexosTranslate.ToDalObject(documento), out saiMensagem, out saiId);
        }

        public bool AlterarRegisto(TipoAnexosModel documento, out string saiMensagem)
        {
           return _tbTipoAnexosDal.AlteraRegisto(TipoAnexosTranslate.ToDalObject(documento), out saiMensagem);
        }

        public bool ApagaRegisto(int id, out string saiMensagem)
        {
           // No model is involved, so the id goes to the data layer as it is.
           return _tbTipoAnexosDal.ApagaRegisto(id, out saiMensagem);
        }
    }
}
