/*
 * Reads tbContactos_Visitas_Model rows from a caller-supplied SQL file, binding the contact code
 * inContacto as the only parameter.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbContactos_Visitas_Dal
    {
        private readonly string con;

        public tbContactos_Visitas_Dal(string con)
        {
            this.con = con;
        }

        public List<tbContactos_Visitas_Model> DevolveRegistos(int inContacto, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbContactos_Visitas_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("inContacto", inContacto)));
        }
    }
}
