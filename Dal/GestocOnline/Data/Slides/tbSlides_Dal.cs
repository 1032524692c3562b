/*
 * Reads and writes tbSlides through BaseDados. Every read goes through the one Consulta query. The
 * writes let the database's NOW() set the creation and change dates.
 */
using System.Collections.Generic;
using System.Linq;
using Dal.GestocOnline.Data.Slides.Interfaces;
using Dal.GestocOnline.Model.Slides;

namespace Dal.GestocOnline.Data.Slides.Classes
{
    /// <summary>
    /// The table tbSlides of the online portal: id 0 and an empty name list every row.
    /// </summary>
    public class tbSlides_Dal : ItbSlides_Dal
    {
        /// <summary>
        /// Id 0 and an empty name each switch their own test off. A name matches as a substring
        /// anywhere in Designacao. Rows come in Ordem order, then by Id when two rows share an
        /// Ordem.
        /// </summary>
        private const string Consulta = "SELECT t.* FROM tbSlides t WHERE (@id = 0 OR t.Id = @id) AND (@nome = '' OR t.Designacao LIKE CONCAT('%', @nome, '%')) ORDER BY t.Ordem, t.Id";

        private readonly string con;

        public tbSlides_Dal(string con)
        {
            this.con = con;
        }

        public List<tbSlides_Model> DevolveRegistos(int id, string nome)
        {
            // A null name is turned into an empty one, so it opens the name filter instead of
            // reaching the query as null.
            return BaseDados.DevolveLista<tbSlides_Model>(con, Consulta, BaseDados.Parametros(("id", id), ("nome", nome ?? "")));
        }

        public tbSlides_Model DevolveRegistosPorId(int id)
        {
            // Id 0 gets a new empty model without a query, because id 0 would match every row and
            // return the first slide. An id with no row also yields a new empty model, not null.
            return id == 0 ? new tbSlides_Model() : DevolveRegistos(id, "").FirstOrDefault() ?? new tbSlides_Model();
        }

        public bool NovoRegisto(tbSlides_Model registo, out string saiMensagem, out int saiId)
        {
            // Both audit user columns take @UtilizadorCriacao. saiId and saiMensagem are whatever
            // BaseDados.EscreveNovo sets.
            return BaseDados.EscreveNovo(con, "INSERT INTO tbSlides (Ordem, Caminho, Designacao, Ativo, UtilizadorCriacao, UtilizadorAlteracao, DataCriacao, DataAlteracao) " +
                "VALUES (@Ordem, @Caminho, @Designacao, @Ativo, @UtilizadorCriacao, @UtilizadorCriacao, NOW(), NOW())", BaseDados.Parametros(registo), out saiId, out saiMensagem);
        }

        public bool AlteraRegisto(tbSlides_Model registo, out string saiMensagem)
        {
            // The creation columns are left as they are. Escreve also gets a "record N does not
            // exist" message built from registo.Id.
            return BaseDados.Escreve(con, "UPDATE tbSlides SET Ordem = @Ordem, Caminho = @Caminho, Designacao = @Designacao, Ativo = @Ativo, " +
                "UtilizadorAlteracao = @UtilizadorAlteracao, DataAlteracao = NOW() WHERE Id = @Id", BaseDados.Parametros(registo), out saiMensagem, "O registo " + registo.Id + " não existe.");
        }

        public bool ApagaRegisto(int id, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbSlides WHERE Id = @id", BaseDados.Parametros(("id", id)), out saiMensagem, "O registo " + id + " não existe.");
        }
    }
}
