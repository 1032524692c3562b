/*
 * Reads employee-to-group links through a SQL text loaded from the named file, binding the four
 * filters as parameters; the file's query decides how the zero and null values are treated.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbFuncionarios_Funcionario_Grupo_Dal
    {
        private readonly string con;

        public tbFuncionarios_Funcionario_Grupo_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Employee 0, group 0, branch 0 and a null inactive flag filter nothing.
        /// </summary>
        public List<tbFuncionarios_Funcionario_Grupo_Model> DevolveRegistos(int idFuncionario, int idGrupo, int byFilial, bool? loInactivo, string ficheiroSql)
        {
            // loInactivo is passed as given, so a null reaches the query as a null parameter.
            return BaseDados.DevolveLista<tbFuncionarios_Funcionario_Grupo_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("idFuncionario", idFuncionario), ("idGrupo", idGrupo), ("byFilial", byFilial), ("loInactivo", loInactivo)));
        }
    }
}
