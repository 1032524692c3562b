/*
 * Reads the operators list from a .sql file named by the caller, with no parameters, and maps each
 * row's columns by name onto tbOperadores_Model.
 */
using System.Collections.Generic;
using Model.GestocSistema;

namespace Dal.Agenda
{
    public class AgendaOperadores_Dal
    {
        private readonly string con;

        public AgendaOperadores_Dal(string con)
        {
            this.con = con;
        }

        public List<tbOperadores_Model> DevolveOperadores(string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbOperadores_Model>(con, BaseDados.LeSql(ficheiroSql));
        }
    }
}
