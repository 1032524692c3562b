/*
 * Reads the tbMoradas rows of one entity through a SQL file, the entity given by its code and its
 * type text; a null type is sent as an empty text.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbMoradas_Dal
    {
        private readonly string con;

        public tbMoradas_Dal(string con)
        {
            this.con = con;
        }

        public List<tbMoradas_Model> DevolveRegistos(int inEntidade, string teEntidade_Tipo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbMoradas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inEntidade", inEntidade), ("teEntidade_Tipo", teEntidade_Tipo ?? "")));
        }
    }
}
