using Model.Devolucoes;
using System.Collections.Generic;

namespace Logic.Devolucoes
{
    /// <summary>
    /// Thin wrapper over the Dal linking states to user groups; the connection string is read when
    /// the class is instantiated.
    /// </summary>
    public class tbWeb_DEstadosGruposUtilizador_Logic
    {
        private readonly Dal.Devolucoes.tbWeb_DEstadosGruposUtilizadores_Dal tbWebDEstadosGruposUtilizadoresDal = new Dal.Devolucoes.tbWeb_DEstadosGruposUtilizadores_Dal(new GestocOnline.ValdaZo.Configuracoes.Classes.Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);

        /// <summary>
        /// Método que chama o Dal para devolver registos de acordo com os filtros passados por parametro
        /// </summary>
        /// <param name="id">ficheiro do id da tabela</param>
        public List<tbWeb_DEstadosGruposUtilizadores_Model> DevolveRegistos(int id, int estado, int gruposUtilizador, int? pagina, int? numeroRegistos, out int totalRegistos)
        {
            // Paging values are passed through and the total count comes back from the Dal.
            return tbWebDEstadosGruposUtilizadoresDal.DevolveRegistos(id, estado, gruposUtilizador, pagina, numeroRegistos, out totalRegistos);
        }

        /// <summary>
        /// Método que chama o Dal para inserir um novo registo
        /// </summary>
        /// <param name="model">Model do novo registo</param>
        /// <param name="saiMensagem">Out param com a mensagem de erro de acordo com o resultado do Dal</param>
        /// <returns>Booleano com o resultado do Dal</returns>
        public bool NovoRegisto(tbWeb_DEstadosGruposUtilizadores_Model model, out string saiMensagem)
        {
            return tbWebDEstadosGruposUtilizadoresDal.NovoRegisto(model, out saiMensagem);
        }

        /// <summary>
        /// Método que chama o Dal para apagar um registo de acordo com o id
        /// </summary>
        /// <param name="id">id do registo a apagar</param>
        /// <param name="saiMensagem">Out param com a mensagem de erro de acordo com o resultado do Dal</param>
        /// <returns>Booleano com o resultado do Dal</returns>
        public bool ApagaRegisto(int id, out string saiMensagem)
        {
            return tbWebDEstadosGruposUtilizadoresDal.ApagaRegisto(id, out saiMensagem);
        }
    }
}
