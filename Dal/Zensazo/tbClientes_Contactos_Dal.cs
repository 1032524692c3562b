/*
 * Lists the contacts of one client by running a .sql file whose only parameter is the client code
 * inCliente.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbClientes_Contactos_Dal
    {
        private readonly string con;

        public tbClientes_Contactos_Dal(string con)
        {
            this.con = con;
        }

        public List<tbClientes_Contactos_Model> DevolveRegistos(int inCliente, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbClientes_Contactos_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("inCliente", inCliente)));
        }
    }
}
