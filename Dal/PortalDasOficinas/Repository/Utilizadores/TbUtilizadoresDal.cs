/*
 * Manages users in tbUtilizadores, keyed by the login string Utilizador rather than a number.
 * Reads share one base SELECT that joins the group table for its designation. Writes go through
 * BaseDados.Escreve, and saiId is always 0 because there is no numeric key. Besides insert, full
 * update and delete, narrow updates confirm an account, stamp the last access and replace the
 * password, while three existence checks share one private counting helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Utilizadores;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.Utilizadores
{
    public class TbUtilizadoresDal : ITbUtilizadoresDal
    {
        /// <summary>
        /// Callers append WHERE or ORDER BY straight after this text, so the trailing space is
        /// needed. The LEFT JOIN keeps users whose group id has no match, and
        /// NmGrupoUtilizadorDesignacao is then null.
        /// </summary>
        private const string Selecao = "SELECT u.*, g.Designacao AS NmGrupoUtilizadorDesignacao FROM tbUtilizadores u LEFT JOIN tbGruposUtilizadores g ON g.Id = u.IdGrupoUtilizador ";
        private readonly string con;

        public TbUtilizadoresDal(string con)
        {
            this.con = con;
        }

        public List<TbUtilizadores> DevolveTodos()
        {
            return BaseDados.DevolveLista<TbUtilizadores>(con, Selecao + "ORDER BY u.Utilizador");
        }

        public TbUtilizadores DevolveRegistoPeloId(string utilizador)
        {
            // Null when the login is unknown.
            return BaseDados.DevolveLista<TbUtilizadores>(con, Selecao + "WHERE u.Utilizador = @utilizador", BaseDados.Parametros(("utilizador", utilizador))).FirstOrDefault();
        }

        public TbUtilizadores DevolveRegistoPeloNif(string nif)
        {
            // If several users share the NIF, the first row returned wins; no match gives null.
            return BaseDados.DevolveLista<TbUtilizadores>(con, Selecao + "WHERE u.NifRegisto = @nif", BaseDados.Parametros(("nif", nif))).FirstOrDefault();
        }

        public bool AdicionaRegisto(TbUtilizadores modelo, out string saiMensagem, out int saiId)
        {
            saiId = 0;
            // The login key is inserted exactly as the caller gives it; no not-found message is
            // passed here.
            return BaseDados.Escreve(con, @"INSERT INTO tbUtilizadores (Utilizador, IdGrupoUtilizador, IdMembro, SenhaAcesso, ChaveDesbloqueio, Chave, UltimoAcesso, IdCliente, Ativo, NifRegisto, Email, Nome, Telemovel, Genero,
                AgregadoNumeroAdultos, AgregadoNumeroCriancas, ContaConfirmada, UtilizadorCriacao, UtilizadorAlteracao, DataCriacao, DataAlteracao)
                VALUES (@Utilizador, @IdGrupoUtilizador, @IdMembro, @SenhaAcesso, @ChaveDesbloqueio, @Chave, @UltimoAcesso, @IdCliente, @Ativo, @NifRegisto, @Email, @Nome, @Telemovel, @Genero,
                @AgregadoNumeroAdultos, @AgregadoNumeroCriancas, @ContaConfirmada, @UtilizadorCriacao, @UtilizadorAlteracao, @DataCriacao, @DataAlteracao)", BaseDados.Parametros(modelo), out saiMensagem);
        }

        public bool AlteraRegisto(TbUtilizadores modelo, out string saiMensagem, out int saiId)
        {
            saiId = 0;
            // Utilizador only selects the row, so a login cannot be renamed here. UltimoAcesso and
            // the creation fields stay as they are, while SenhaAcesso and the rest are overwritten
            // from the model.
            return BaseDados.Escreve(con, @"UPDATE tbUtilizadores SET IdGrupoUtilizador = @IdGrupoUtilizador, IdMembro = @IdMembro, SenhaAcesso = @SenhaAcesso, ChaveDesbloqueio = @ChaveDesbloqueio, Chave = @Chave,
                IdCliente = @IdCliente, Ativo = @Ativo, NifRegisto = @NifRegisto, Email = @Email, Nome = @Nome, Telemovel = @Telemovel, Genero = @Genero, AgregadoNumeroAdultos = @AgregadoNumeroAdultos,
                AgregadoNumeroCriancas = @AgregadoNumeroCriancas, ContaConfirmada = @ContaConfirmada, UtilizadorAlteracao = @UtilizadorAlteracao, DataAlteracao = @DataAlteracao
                WHERE Utilizador = @Utilizador", BaseDados.Parametros(modelo), out saiMensagem, "Registo não encontrado.");
        }

        public bool ConfirmarConta(string utilizador, out string saiMensagem, out int saiId)
        {
            saiId = 0;
            // DataAlteracao comes from the database clock via NOW(), and UtilizadorAlteracao is
            // left as it was.
            return BaseDados.Escreve(con, "UPDATE tbUtilizadores SET ContaConfirmada = 1, DataAlteracao = NOW() WHERE Utilizador = @utilizador", BaseDados.Parametros(("utilizador", utilizador)), out saiMensagem, "Registo não encontrado.");
        }

        public bool AlteraDataUltimoAcesso(string utilizador, out string saiMensagem, out int saiId)
        {
            saiId = 0;
            // Only UltimoAcesso changes; unlike ConfirmarConta and AlteraPassword, DataAlteracao
            // is kept.
            return BaseDados.Escreve(con, "UPDATE tbUtilizadores SET UltimoAcesso = NOW() WHERE Utilizador = @utilizador", BaseDados.Parametros(("utilizador", utilizador)), out saiMensagem, "Registo não encontrado.");
        }

        public bool AlteraPassword(string utilizador, string password, out string saiMensagem, out int saiId)
        {
            saiId = 0;
            // The password is written into SenhaAcesso exactly as passed; this method does not
            // transform it.
            return BaseDados.Escreve(con, "UPDATE tbUtilizadores SET SenhaAcesso = @password, DataAlteracao = NOW() WHERE Utilizador = @utilizador",
                BaseDados.Parametros(("utilizador", utilizador), ("password", password)), out saiMensagem, "Registo não encontrado.");
        }

        public bool ApagaRegisto(string utilizador, out string saiMensagem, out int saiId)
        {
            saiId = 0;
            return BaseDados.Escreve(con, "DELETE FROM tbUtilizadores WHERE Utilizador = @utilizador", BaseDados.Parametros(("utilizador", utilizador)), out saiMensagem, "Registo não encontrado.");
        }

        /// <summary>
        /// True when at least one row has this login.
        /// </summary>
        public bool VerificaSeExiste(string utilizador)
        {
            return Conta("Utilizador", utilizador);
        }

        public bool VerificaSeExistePeloEmail(string email)
        {
            return Conta("Email", email);
        }

        public bool VerificaSeExistePeloNifRegisto(string nif)
        {
            return Conta("NifRegisto", nif);
        }

        /// <summary>
        /// The column name is pasted into the SQL text while the value is bound as a parameter.
        /// Only the three methods above call it, each with a fixed name, and any count above zero
        /// means the value exists.
        /// </summary>
        private bool Conta(string coluna, string valor)
        {
            return Convert.ToInt64(BaseDados.Escalar(con, $"SELECT COUNT(*) FROM tbUtilizadores WHERE {coluna} = @valor", BaseDados.Parametros(("valor", valor)))) > 0;
        }
    }
}
