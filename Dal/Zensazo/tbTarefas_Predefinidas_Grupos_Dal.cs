/*
 * Links predefined tasks to groups through rows of (inTarefa, inGrupo): a read from a SQL file, an
 * insert of one link, and deletes of either one link or all the links of a task.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbTarefas_Predefinidas_Grupos_Dal
    {
        private readonly string con;

        public tbTarefas_Predefinidas_Grupos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// A null task or group filters nothing; nmDuracao is the task's time.
        /// </summary>
        public List<tbTarefas_Predefinidas_Grupos_Model> DevolveRegistos(int? inTarefa, int? inGrupo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbTarefas_Predefinidas_Grupos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inTarefa", inTarefa), ("inGrupo", inGrupo)));
        }

        public bool AdicionaRegisto(tbTarefas_Predefinidas_Grupos_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "INSERT INTO tbTarefas_Predefinidas_Grupos (inTarefa, inGrupo) VALUES (@inTarefa, @inGrupo)", BaseDados.Parametros(modelo), out saiMensagem);
        }

        public bool ApagaRegisto(int inTarefa, int inGrupo, out string saiMensagem)
        {
            // Both columns are in the WHERE, so only that one pair is removed; the text passed
            // last names it as task/group, e.g. 'Associação inexistente: 5/2'.
            return BaseDados.Escreve(con, "DELETE FROM tbTarefas_Predefinidas_Grupos WHERE inTarefa = @inTarefa AND inGrupo = @inGrupo",
                BaseDados.Parametros(("inTarefa", inTarefa), ("inGrupo", inGrupo)), out saiMensagem, "Associação inexistente: " + inTarefa + "/" + inGrupo);
        }

        public bool ApagaRegistoInTarefa(int inTarefa, out string saiMensagem)
        {
            // Clears every group link of the task in one statement; unlike ApagaRegisto, it passes
            // no text naming a missing row.
            return BaseDados.Escreve(con, "DELETE FROM tbTarefas_Predefinidas_Grupos WHERE inTarefa = @inTarefa", BaseDados.Parametros(("inTarefa", inTarefa)), out saiMensagem);
        }
    }
}
