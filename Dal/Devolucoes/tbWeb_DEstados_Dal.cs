/*
 * Reads and maintains the states in tbWeb_DEstados, each a description plus an Operacional flag.
 * Reads are unpaged and ordered by Id, and writes go through BaseDados.Escreve.
 */
using System.Collections.Generic;
using Model.Devolucoes;

namespace Dal.Devolucoes
{
    public class tbWeb_DEstados_Dal
    {
        private readonly string con;

        public tbWeb_DEstados_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Id 0 and a null operacional filter nothing.
        /// </summary>
        public List<tbWeb_DEstados_Model> DevolveRegistos(int id, bool? operacional)
        {
            // A null operacional is bound as a null parameter, so the IS NULL test passes; true or
            // false keeps only the states with that flag.
            return BaseDados.DevolveLista<tbWeb_DEstados_Model>(con, "SELECT Id, Descricao, Operacional FROM tbWeb_DEstados " +
                "WHERE (@id = 0 OR Id = @id) AND (@operacional IS NULL OR Operacional = @operacional) ORDER BY Id",
                BaseDados.Parametros(("id", id), ("operacional", operacional)));
        }

        public bool NovoEstado(tbWeb_DEstados_Model estado, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "INSERT INTO tbWeb_DEstados (Descricao, Operacional) VALUES (@Descricao, @Operacional)", BaseDados.Parametros(estado), out saiMensagem);
        }

        public bool AlteraEstado(tbWeb_DEstados_Model estado, out string saiMensagem)
        {
            // Updates by Id and rewrites both columns, so the model must carry the description and
            // the flag to keep.
            return BaseDados.Escreve(con, "UPDATE tbWeb_DEstados SET Descricao = @Descricao, Operacional = @Operacional WHERE Id = @Id",
                BaseDados.Parametros(estado), out saiMensagem, "Registo inexistente");
        }

        public bool ApagaEstado(int id, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_DEstados WHERE Id = @id", BaseDados.Parametros(("id", id)), out saiMensagem, "Registo inexistente");
        }
    }
}
