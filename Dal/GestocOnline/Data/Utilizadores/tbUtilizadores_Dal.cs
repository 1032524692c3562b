/*
 * Reads, creates, updates and deletes portal users keyed by their Utilizador name. Queries and
 * writes go through BaseDados, and the existence check through Existencia. All reads share one
 * query that also brings the group's name. Writes return BaseDados' result and pass its message
 * back through the caller's ref argument. Some columns are written only by their own single-column
 * updates, so a full update does not overwrite them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal.GestocOnline.Data.Utilizadores.Interfaces;
using Dal.GestocOnline.Model.Utilizadores;

namespace Dal.GestocOnline.Data.Utilizadores.Classes
{
    /// <summary>
    /// The portal's users with their group's name; group 0 and an empty user leave their filter open.
    /// </summary>
    public class tbUtilizadores_Dal : ItbUtilizadores_Dal
    {
        /// <summary>
        /// The LEFT JOIN keeps users whose group has no row, giving them a null group name. The
        /// user filter is an exact match, not a partial one.
        /// </summary>
        private const string Consulta = "SELECT u.*, g.Designacao AS nmGrupoUtilizadorDesignacao FROM tbUtilizadores u " +
            "LEFT JOIN tbGruposUtilizadores g ON g.Id = u.IdGrupoUtilizador " +
            "WHERE (@idGrupoUtilizador = 0 OR u.IdGrupoUtilizador = @idGrupoUtilizador) AND (@utilizador = '' OR u.Utilizador = @utilizador) ORDER BY u.Utilizador";

        private readonly string con;

        public tbUtilizadores_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Takes the connection string from an IConnection instead of from a plain string.
        /// </summary>
        public tbUtilizadores_Dal(IConnection connection)
        {
            con = connection.ConnectionString;
        }

        public List<tbUtilizadores_Model> DevolveRegistos(int idGrupoUtilizador, string utilizador)
        {
            // A null user becomes empty, which opens that filter.
            return BaseDados.DevolveLista<tbUtilizadores_Model>(con, Consulta, BaseDados.Parametros(("idGrupoUtilizador", idGrupoUtilizador), ("utilizador", utilizador ?? "")));
        }

        public tbUtilizadores_Model DevolveRegistosPorId(string utilizador)
        {
            // Group 0 leaves the group open, so only the name filters. When no user matches, the
            // result is null, not an empty model as in tbSlides_Dal.
            return DevolveRegistos(0, utilizador).FirstOrDefault();
        }

        public bool NovoUtilizador(tbUtilizadores_Model utilizador, ref string saiMensagem)
        {
            // Every column is inserted, including IdUltimoArmazem and Termos. UtilizadorAlteracao
            // repeats @UtilizadorCriacao, and both dates come from NOW().
            return BaseDados.Escreve(con, "INSERT INTO tbUtilizadores (Utilizador, IdGrupoUtilizador, SenhaAcesso, ChaveDesbloqueio, ChaveAplicacao, TipoEntidade, IdOperador, IdVendedor, " +
                "IdCliente, IdUltimoArmazem, IdArmazem, Termos, MostraPendentes, Email, Ativo, UtilizadorCriacao, UtilizadorAlteracao, DataCriacao, DataAlteracao) VALUES (@Utilizador, " +
                "@IdGrupoUtilizador, @SenhaAcesso, @ChaveDesbloqueio, @ChaveAplicacao, @TipoEntidade, @IdOperador, @IdVendedor, @IdCliente, @IdUltimoArmazem, @IdArmazem, @Termos, " +
                "@MostraPendentes, @Email, @Ativo, @UtilizadorCriacao, @UtilizadorCriacao, NOW(), NOW())", BaseDados.Parametros(utilizador), out saiMensagem);
        }

        public bool AlteraUtilizador(tbUtilizadores_Model utilizador, ref string saiMensagem)
        {
            // The row is found by Utilizador, so the name itself cannot change here.
            // IdUltimoArmazem, Termos and UltimoAcesso are left untouched: they change only
            // through AlteraArmazem, AtualizaTermos and AlteraUltimaDataAcesso.
            return BaseDados.Escreve(con, "UPDATE tbUtilizadores SET IdGrupoUtilizador = @IdGrupoUtilizador, SenhaAcesso = @SenhaAcesso, ChaveDesbloqueio = @ChaveDesbloqueio, " +
                "ChaveAplicacao = @ChaveAplicacao, TipoEntidade = @TipoEntidade, IdOperador = @IdOperador, IdVendedor = @IdVendedor, IdCliente = @IdCliente, IdArmazem = @IdArmazem, " +
                "MostraPendentes = @MostraPendentes, Email = @Email, Ativo = @Ativo, UtilizadorAlteracao = @UtilizadorAlteracao, DataAlteracao = NOW() WHERE Utilizador = @Utilizador",
                BaseDados.Parametros(utilizador), out saiMensagem);
        }

        public bool AlteraUltimaDataAcesso(string utilizador, DateTime ultimoAcesso, ref string saiMensagem)
        {
            // The access time is the caller's value, not the database clock, and the audit columns
            // are not touched.
            return BaseDados.Escreve(con, "UPDATE tbUtilizadores SET UltimoAcesso = @ultimoAcesso WHERE Utilizador = @utilizador",
                BaseDados.Parametros(("utilizador", utilizador), ("ultimoAcesso", ultimoAcesso)), out saiMensagem);
        }

        public bool AlteraArmazem(string utilizador, int idArmazem, ref string saiMensagem)
        {
            // Writes IdUltimoArmazem, not IdArmazem; IdArmazem changes only through
            // AlteraUtilizador.
            return BaseDados.Escreve(con, "UPDATE tbUtilizadores SET IdUltimoArmazem = @idArmazem WHERE Utilizador = @utilizador",
                BaseDados.Parametros(("utilizador", utilizador), ("idArmazem", idArmazem)), out saiMensagem);
        }

        public bool AtualizaTermos(string utilizador, bool termos, ref string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbUtilizadores SET Termos = @termos WHERE Utilizador = @utilizador",
                BaseDados.Parametros(("utilizador", utilizador), ("termos", termos)), out saiMensagem);
        }

        public bool ApagaUtilizador(string utilizador, ref string saiMensagem)
        {
            // Deletes by exact name, with no check of Ativo or of grants.
            return BaseDados.Escreve(con, "DELETE FROM tbUtilizadores WHERE Utilizador = @utilizador", BaseDados.Parametros(("utilizador", utilizador)), out saiMensagem);
        }

        public bool ExisteUtilizador(string utilizador, out string saiMensagem)
        {
            // Counts users by exact name through Existencia, so a MySQL error gives false with its
            // message rather than throwing.
            return Existencia.Existe(con, "SELECT COUNT(*) FROM tbUtilizadores WHERE Utilizador = @utilizador", BaseDados.Parametros(("utilizador", utilizador)), out saiMensagem);
        }
    }
}
