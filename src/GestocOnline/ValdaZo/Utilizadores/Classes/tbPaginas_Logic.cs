using Dal.GestocOnline.Data.Utilizadores.Classes;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.GestocOnline.ValdaZo.Utilizadores.Interfaces;
using Logic.GestocOnline.Model.Utilizadores;
using Logic.GestocOnline.Translate.Utilizadores;
using Model;
using System.Collections.Generic;

namespace Logic.GestocOnline.ValdaZo.Utilizadores.Classes
{
    //Atenção que vai usar o Logic, visto que funciona diretamente com o dal.
    //Para funcionar com outras Logics, ter o cuidado de com usings e de criar outras camadas de tradução
    public class tbPaginas_Logic : ItbPaginas_Logic
    {
        /// <summary>
        /// Connection string read at construction from the Global_ConnectionGestocOnline setting.
        /// </summary>
        private readonly tbPaginas_Dal tbPaginasDal = new tbPaginas_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestocOnline").Valor);

        /// <summary>
        /// Pages for the given user group, translated from the data layer model.
        /// </summary>
        public List<Paginas_Model> DevolveRegistos(int idGrupoUtilizador)
        {
            return tbPaginasDal.DevolveRegistos(idGrupoUtilizador).ToLogicObject();
        }
    }
}
