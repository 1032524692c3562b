/*
 * Copies page and menu entries between tbPaginas_Model and Paginas_Model in both directions, as
 * part of the partial Translates class. A list form exists for the data-to-logic direction.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.Utilizadores;
using Logic.GestocOnline.Model.Utilizadores;

namespace Logic.GestocOnline.Translate.Utilizadores
{
    public static partial class Translates
    {
        /// <summary>
        /// Carries the seven page properties unchanged, among them Menu, OrdemMenu, TextoMenu and
        /// Seleccionado. ToDalObject assigns the same seven back.
        /// </summary>
        public static Paginas_Model ToLogicObject(this tbPaginas_Model paginaBd)
        {
            Paginas_Model paginaModel = new Paginas_Model
            {
                Controller = paginaBd.Controller,
                DesignacaoPagina = paginaBd.DesignacaoPagina,
                Menu = paginaBd.Menu,
                OrdemMenu = paginaBd.OrdemMenu,
                Pagina = paginaBd.Pagina,
                Seleccionado = paginaBd.Seleccionado,
                TextoMenu = paginaBd.TextoMenu
            };
            return paginaModel;
        }

        public static tbPaginas_Model ToDalObject(this Paginas_Model paginaModel)
        {
            tbPaginas_Model paginaBd = new tbPaginas_Model
            {
                Controller = paginaModel.Controller,
                DesignacaoPagina = paginaModel.DesignacaoPagina,
                Menu = paginaModel.Menu,
                OrdemMenu = paginaModel.OrdemMenu,
                Pagina = paginaModel.Pagina,
                Seleccionado = paginaModel.Seleccionado,
                TextoMenu = paginaModel.TextoMenu
            };
            return paginaBd;
        }

        /// <summary>
        /// Here paginaBd is the whole source list. Items are converted in order into a new list,
        /// and a null list throws NullReferenceException at the foreach.
        /// </summary>
        public static List<Paginas_Model> ToLogicObject(this List<tbPaginas_Model> paginaBd)
        {
            List<Paginas_Model> listaPaginaModel = new List<Paginas_Model>();

            foreach (tbPaginas_Model paginaItem in paginaBd)
            {
                listaPaginaModel.Add(paginaItem.ToLogicObject());
            }

            return listaPaginaModel;
        }
    }
}
