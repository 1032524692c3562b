/*
 * Reads scope records through an SQL file, filtered by code and description and paged. It uses the
 * connection string kept from construction.
 */
using System.Collections.Generic;
using Model.GestocSistema;

namespace Dal.GestocSistema
{
    public class tbAmbitos_Dal
    {
        private readonly string con;

        public tbAmbitos_Dal(string con)
        {
            this.con = con;
        }

        public List<tbAmbitos_Model> DevolveRegistos(int inCodigo, string teDescricao, int? pagina, int? numeroRegistos, string ficheiroSql)
        {
            // A null description is bound as an empty text. The page number and page size are
            // handed to Paginacao as given.
            return BaseDados.DevolveLista<tbAmbitos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("teDescricao", teDescricao ?? "")).Paginacao(pagina, numeroRegistos));
        }
    }
}
