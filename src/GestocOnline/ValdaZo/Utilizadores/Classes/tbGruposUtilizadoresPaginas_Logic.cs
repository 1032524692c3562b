using Dal.GestocOnline.Data.Utilizadores.Classes;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.GestocOnline.ValdaZo.Utilizadores.Interfaces;
using Logic.GestocOnline.Model.Utilizadores;
using Logic.GestocOnline.Translate.Utilizadores;
using Model;
using System.Linq;

namespace Logic.GestocOnline.ValdaZo.Utilizadores.Classes
{
    //Atenção que vai usar o Logic, visto que funciona diretamente com o dal.
    //Para funcionar com outras Logics, ter o cuidado de com usings e de criar outras camadas de tradução
    public class tbGruposUtilizadoresPaginas_Logic : ItbGruposUtilizadoresPaginas_Logic
    {
        /// <summary>
        /// The connection string is read from the Global_ConnectionGestocOnline setting each time
        /// an instance is created.
        /// </summary>
        private readonly tbGruposUtilizadoresPaginas_Dal tbGruposUtilizadoresPaginasDal = new tbGruposUtilizadoresPaginas_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestocOnline").Valor);

        /// <summary>
        /// Novo Grupo Utilizador Pagina
        /// </summary>
        public bool NovoGrupoUtilizadorPagina(GruposUtilizadoresPaginas_Model grupoUtilizadorPagina, out string saiMensagem)
        {
            // Validation runs first; on any error the joined messages are returned and nothing
            // reaches the data layer.
            var erros = new Auxiliar_Logic().ValidaErros("grupoUtilizadorPagina", grupoUtilizadorPagina);
            if (erros != null && erros.Any())
            {//Enviar Mensagem
                saiMensagem = erros.DevolveStringErros();
                return false;
            }

            saiMensagem = "";
            return tbGruposUtilizadoresPaginasDal.NovoGrupoUtilizadorPagina(grupoUtilizadorPagina.ToDalObject(), ref saiMensagem);
        }

        /// <summary>
        /// Apaga Grupo Utilizador Pagina
        /// </summary>
        public bool ApagaGrupoUtilizadorPagina(int idGrupoUtilizador, string controller, string pagina, out string saiMensagem)
        {
            // Delete only goes ahead if the link exists; an empty message from the check falls
            // back to error 4.
            if (!ExisteGrupoUtilizadorPagina(idGrupoUtilizador, controller, pagina, out saiMensagem))
            {
                if (string.IsNullOrEmpty(saiMensagem)) saiMensagem = 4.DevolveMensagemErro();//Registo não existe
                return false;
            }
            return tbGruposUtilizadoresPaginasDal.ApagaGrupoUtilizadorPagina(idGrupoUtilizador, controller, pagina, ref saiMensagem);
        }

        /// <summary>
        ///     Valida se 'GrupoUtilizadorPagina' existe
        ///     Retorno True - Caso exista
        ///     Retorno false - Caso não exista 
        /// </summary>
        public bool ExisteGrupoUtilizadorPagina(int idGrupoUtilizador, string controller, string pagina, out string saiMensagem)
        {
            return tbGruposUtilizadoresPaginasDal.ExisteGrupoUtilizadorPagina(idGrupoUtilizador, controller, pagina, out saiMensagem);
        }

    }
}
