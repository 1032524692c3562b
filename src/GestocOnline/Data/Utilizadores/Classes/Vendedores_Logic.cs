/*
 * Finds sellers by name. It runs the Vendedores.sql query file from the site's
 * ~/Querys/Gestoc_Online/ folder through Vendedores_Dal, on the connection from the
 * Global_ConnectionGestoc setting, and translates the rows into Vendedores_Model objects.
 */
using System.Collections.Generic;
using System.Web;
using Logic.GestocOnline.Data.Utilizadores.Interfaces;
using Logic.GestocOnline.Model.Utilizadores;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Logic.GestocOnline.Translate.Utilizadores;

namespace Logic.GestocOnline.Data.Utilizadores.Classes
{
    public class Vendedores_Logic:IVendedores_Logic
    {
        private readonly Dal.GestocOnline.Data.Utilizadores.Classes.Vendedores_Dal vendedoresDal = new Dal.GestocOnline.Data.Utilizadores.Classes.Vendedores_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        /// <summary>
        /// This is resolved from HttpContext.Current when the object is built, so an instance can
        /// only be created during a web request.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath(@"~/Querys/Gestoc_Online/");
        public List<Vendedores_Model> DevolveRegistos(string nome)
        {
            var queryFile = pastaFicheirosSql + "Vendedores.sql";
            return Translates.ToLogicObject(vendedoresDal.DevolveRegistos(nome,queryFile));
        }
    }
}
