/*
 * Manages web users in tbWeb_Utilizadores, where the user name Utilizador is the key. The reader
 * counts every match of the caller's SQL file, derives the page total and fetches one page.
 * ExisteUtilizador gives a quick name check, and the write methods select rows by user name.
 */
using System;
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbWeb_Utilizadores_Dal
    {
        private readonly string con;

        public tbWeb_Utilizadores_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Empty texts and client 0 filter nothing; the name matches any part. totalPaginas counts the
        /// pages of numeroRegistos rows (1 with no page size).
        /// </summary>
        public List<tbWeb_Utilizadores_Model> DevolveRegistos(string Utilizador, int IdCliente, string NifRegisto, string Email, string Nome, int? pagina, int? numeroRegistos, out int totalPaginas, string ficheiroSql)
        {
            string sql = BaseDados.LeSql(ficheiroSql);
            // Every null text becomes '' so it counts as no filter, and IdCliente 0 does the same.
            var parametros = BaseDados.Parametros(("Utilizador", Utilizador ?? ""), ("IdCliente", IdCliente), ("NifRegisto", NifRegisto ?? ""), ("Email", Email ?? ""), ("Nome", Nome ?? ""));
            // The count runs on a copied parameter set, with the file's SQL wrapped as derived
            // table registos.
            int total = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM (" + sql + ") registos", new Dictionary<string, object>(parametros).Paginacao(null, null)));
            // Round-up page count: 10 users at 10 per page give (10 + 9) / 10 = 1, and 11 users
            // give 2.
            totalPaginas = numeroRegistos.GetValueOrDefault() > 0 ? (total + numeroRegistos.Value - 1) / numeroRegistos.Value : 1;
            return BaseDados.DevolveLista<tbWeb_Utilizadores_Model>(con, sql, parametros.Paginacao(pagina, numeroRegistos));
        }

        public bool AtualizaRegisto(tbWeb_Utilizadores_Model modelo, out string saiMensagem)
        {
            // The user name only picks the row, so it cannot be changed here. SenhaAcesso and
            // ChaveDesbloqueio are written as held on modelo, alongside the other fields.
            return BaseDados.Escreve(con, "UPDATE tbWeb_Utilizadores SET IdCliente = @IdCliente, NifRegisto = @NifRegisto, Email = @Email, Nome = @Nome, " +
                "SenhaAcesso = @SenhaAcesso, ChaveDesbloqueio = @ChaveDesbloqueio WHERE Utilizador = @Utilizador", BaseDados.Parametros(modelo), out saiMensagem,
                "Utilizador inexistente: " + modelo.Utilizador);
        }

        /// <summary>
        /// A user name already taken is refused with the database's message.
        /// </summary>
        public bool AdicionaRegisto(tbWeb_Utilizadores_Model modelo, out string saiMensagem)
        {
            // Uses Escreve rather than EscreveNovo: the key is the user name supplied, so there is
            // no generated id to read back.
            return BaseDados.Escreve(con, "INSERT INTO tbWeb_Utilizadores (Utilizador, IdCliente, NifRegisto, Email, Nome, SenhaAcesso, ChaveDesbloqueio) " +
                "VALUES (@Utilizador, @IdCliente, @NifRegisto, @Email, @Nome, @SenhaAcesso, @ChaveDesbloqueio)", BaseDados.Parametros(modelo), out saiMensagem);
        }

        public bool ApagaRegisto(string utilizador, out string saiMensagem)
        {
            // Removes by user name alone.
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_Utilizadores WHERE Utilizador = @utilizador", BaseDados.Parametros(("utilizador", utilizador)), out saiMensagem,
                "Utilizador inexistente: " + utilizador);
        }

        /// <summary>
        /// True when the user name is taken, with a message saying so.
        /// </summary>
        public bool ExisteUtilizador(string utilizador, out string saiMensagem)
        {
            // Counts rows with exactly this name; any count above 0 means the name is taken.
            bool existe = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbWeb_Utilizadores WHERE Utilizador = @utilizador",
                BaseDados.Parametros(("utilizador", utilizador)))) > 0;
            // A name not yet taken leaves saiMensagem empty rather than null.
            saiMensagem = existe ? "Utilizador já existe: " + utilizador : "";
            return existe;
        }
    }
}
