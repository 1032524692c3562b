/*
 * Lists a client's contacts by forwarding the client code and the tbClientes_Contactos.sql path to
 * a data-layer object built on the configured or given connection.
 */
using System.Collections.Generic;
using System.Web;
using Model.Zensazo;
using Dal.Zensazo;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;

namespace Logic.Zensazo
{
    public class tbClientes_Contactos_Logic
    {
        private tbClientes_Contactos_Dal tbClientesContactosDal;
        /// <summary>
        /// Needs HttpContext.Current when the object is built, because MapPath is called in the
        /// field initializer.
        /// </summary>
        private readonly string pastaFicheirosSql = System.Web.HttpContext.Current.Server.MapPath("~/Querys/Zensazo/");
        public tbClientes_Contactos_Logic()
        {
            tbClientesContactosDal = new tbClientes_Contactos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionZensazo").Valor);
        }
        public tbClientes_Contactos_Logic(string con)
        {
            tbClientesContactosDal = new tbClientes_Contactos_Dal(con);
        }
        /// <summary>
        /// inCliente is passed unchanged; how zero or an unknown code is filtered is up to the data
        /// layer and the SQL file.
        /// </summary>
        public List<tbClientes_Contactos_Model> DevolveRegistos(int inCliente)
        {
            string caminho = pastaFicheirosSql + "tbClientes_Contactos.sql";
            return tbClientesContactosDal.DevolveRegistos(inCliente, caminho);
        }
    }
}
