/*
 * Business layer for budgets that delegates storage to OrcamentosDal and creates a new data-access
 * object for each call. Only insertion adds a rule of its own: the creating user must exist before
 * anything is written. Updates, deletes and queries go straight through.
 */
using Dal.PortalOficinasV2;
using Model.PortalOficinasV2;
using System.Collections.Generic;

namespace Logic.PortalOficinasV2
{
    public class OrcamentosLogic
    {
        /// <summary>
        /// The existence check is on model.UtilizadorCriacao. When it fails, the method returns
        /// false with a message and OrcamentosDal is never reached. saiMensagem is emptied before
        /// the insert because the data layer takes it by ref.
        /// </summary>
        public bool AdicionaRegisto(OrcamentosModel model, out string saiMensagem)
        {
            UtilizadoresDal cli = new UtilizadoresDal();

            bool encontra = cli.ExisteRegisto(model.UtilizadorCriacao);

            if (!encontra)
            {
                saiMensagem = "Utilizador não existe!";
                return false;
            }

            OrcamentosDal dal = new OrcamentosDal();

            saiMensagem = string.Empty;
            return dal.AdicionaRegisto(model, ref saiMensagem);
        }

        public bool AlterarRegisto(OrcamentosModel model, out string saiMensagem)
        {
            OrcamentosDal dal = new OrcamentosDal();

            return dal.AlterarRegisto(model, out saiMensagem);
        }

        public bool ApagaRegisto(int id, out string saiMensagem)
        {
            OrcamentosDal dal = new OrcamentosDal();

            OrcamentosModel modelo = DevolveRegistoId(id);

            return dal.ApagaRegisto(id, out saiMensagem);
        }

        public List<OrcamentosModel> DevolveRegistos(string matricula, int pagina, int numeroRegistos,int idCliente, out int totalRegistos)
        {
            OrcamentosDal dal = new OrcamentosDal();

            return dal.DevolveRegistos(matricula,pagina,numeroRegistos,idCliente,out totalRegistos);
        }

        public OrcamentosModel DevolveRegistoId(int id)
        {
            OrcamentosDal dal = new OrcamentosDal();

            return dal.DevolveRegistoId(id);
        }


    }
}
