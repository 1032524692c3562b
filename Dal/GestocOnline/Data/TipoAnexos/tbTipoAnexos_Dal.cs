/*
 * Reads and writes tbTipoAnexos through BaseDados. All reads share the Consulta query. Inserts and
 * updates take their dates from the database's NOW() rather than from the caller.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.GestocOnline.Data.TipoAnexos.Interfaces;
using Dal.GestocOnline.Model.TipoAnexos;

namespace Dal.GestocOnline.Data.TipoAnexos.Classes
{
    /// <summary>
    /// The table tbTipoAnexos of the online portal: id 0 and an empty name list every row.
    /// </summary>
    public class tbTipoAnexos_Dal : ItbTipoAnexos_Dal
    {
        /// <summary>
        /// Id 0 and an empty name each disable their own test, and the name is a substring match on
        /// Designacao. Unlike slides, results are sorted by Designacao alone.
        /// </summary>
        private const string Consulta = "SELECT t.* FROM tbTipoAnexos t WHERE (@id = 0 OR t.Id = @id) AND (@nome = '' OR t.Designacao LIKE CONCAT('%', @nome, '%')) ORDER BY t.Designacao";

        private readonly string con;

        public tbTipoAnexos_Dal(string con)
        {
            this.con = con;
        }

        public List<tbTipoAnexo_Model> DevolveRegistos(int id, string nome)
        {
            // A null name becomes empty, which lists every type that passes the id test.
            return BaseDados.DevolveLista<tbTipoAnexo_Model>(con, Consulta, BaseDados.Parametros(("id", id), ("nome", nome ?? "")));
        }

        public tbTipoAnexo_Model DevolveRegistosPorId(int id)
        {
            // Id 0 returns a new empty model without a query, since the query would treat 0 as
            // "any id" and return the first type by name. A missing id also gives a new empty
            // model.
            return id == 0 ? new tbTipoAnexo_Model() : DevolveRegistos(id, "").FirstOrDefault() ?? new tbTipoAnexo_Model();
        }

        public bool NovoRegisto(tbTipoAnexo_Model registo, out string saiMensagem, out int saiId)
        {
            // UtilizadorAlteracao is filled from @UtilizadorCriacao, so a new row shows its
            // creator as its last editor too.
            return BaseDados.EscreveNovo(con, "INSERT INTO tbTipoAnexos (Designacao, Ativo, UtilizadorCriacao, UtilizadorAlteracao, DataCriacao, DataAlteracao) " +
                "VALUES (@Designacao, @Ativo, @UtilizadorCriacao, @UtilizadorCriacao, NOW(), NOW())", BaseDados.Parametros(registo), out saiId, out saiMensagem);
        }

        public bool AlteraRegisto(tbTipoAnexo_Model registo, out string saiMensagem)
        {
            // Only Designacao, Ativo and the change audit columns are rewritten. The row is found
            // by @Id.
            return BaseDados.Escreve(con, "UPDATE tbTipoAnexos SET Designacao = @Designacao, Ativo = @Ativo, " +
                "UtilizadorAlteracao = @UtilizadorAlteracao, DataAlteracao = NOW() WHERE Id = @Id", BaseDados.Parametros(registo), out saiMensagem, "O registo " + registo.Id + " não existe.");
        }

        public bool ApagaRegisto(int id, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbTipoAnexos WHERE Id = @id", BaseDados.Parametros(("id", id)), out saiMensagem, "O registo " + id + " não existe.");
        }
    }
}
