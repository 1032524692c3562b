/*
 * Reads the connection string from the "Global_ConnectionGestoc" configuration record when each
 * instance is created, and hands it to a new data-access object on every call; ViaturaInativa
 * chains two inactivations keyed by the same matricula.
 */
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using System.Collections.Generic;

namespace Logic.Sucata
{
    public class ViaturasLogic
    {
        private string _con = new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor;
        public Model.Sucata.ViaturasModel DevolveDadosViatura(string matricula)
        {
            Dal.Sucata.ViaturasDal dal = new Dal.Sucata.ViaturasDal(_con);
            Model.Sucata.ViaturasModel model = dal.DevolveDadosViatura(matricula);

            return model;
        }

        public List<Model.Sucata.ViaturasListagemModel> DevolveViaturasExcel()
        {
            Dal.Sucata.ViaturasDal dal = new Dal.Sucata.ViaturasDal(_con);
            var model = dal.DevolveViaturasExcel();

            return model;
        }

        /// <summary>
        /// The article step runs only when the first inactivation returns true; its result and
        /// message then replace the first ones, so a false return can come from either step.
        /// </summary>
        public bool ViaturaInativa(string matricula, out string saiMensagem)
        {
            Logic.Zensazo.tbViaturas_Logic logi = new Logic.Zensazo.tbViaturas_Logic();
            bool saida = logi.Inativa_Viatura(matricula, out saiMensagem);
            if (saida)
            {
                Logic.Sucata.ArtigosLogic logicArtigo = new ArtigosLogic();
                return logicArtigo.InativaArtigo(matricula, out saiMensagem);
            }

            return saida;
        }
    }
}
