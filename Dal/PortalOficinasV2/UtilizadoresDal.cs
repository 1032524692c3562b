/*
 * Manages portal accounts in tbWeb_Utilizadores over the Gestoc connection read at construction,
 * keyed by the user name. Lookups check whether a user name or tax number is taken, find the
 * linked client or the full account, and search the accounts. Writes bind the model's properties
 * by name, and both the update and the delete find the row by Utilizador.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.PortalOficinasV2;

namespace Dal.PortalOficinasV2
{
    public class UtilizadoresDal
    {
        private readonly string con = Ligacao.Gestoc();

        public bool ExisteRegisto(string utilizador)
        {
            // MySQL's COUNT(*) is a 64-bit value, hence ToInt64; any count above 0 means the name
            // is taken.
            return Convert.ToInt64(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbWeb_Utilizadores WHERE Utilizador = @utilizador", BaseDados.Parametros(("utilizador", utilizador)))) > 0;
        }

        public bool ExisteRegistoNif(string nif)
        {
            return Convert.ToInt64(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbWeb_Utilizadores WHERE NifRegisto = @nif", BaseDados.Parametros(("nif", nif)))) > 0;
        }

        public int DevolveIdCliente(string utilizador)
        {
            // A null result from Escalar becomes 0.
            return Convert.ToInt32(BaseDados.Escalar(con, "SELECT IdCliente FROM tbWeb_Utilizadores WHERE Utilizador = @utilizador", BaseDados.Parametros(("utilizador", utilizador))) ?? 0);
        }

        public UtilizadoresModel DevolveUtilizador(string utilizador)
        {
            return BaseDados.DevolveLista<UtilizadoresModel>(con, "SELECT * FROM tbWeb_Utilizadores WHERE Utilizador = @utilizador", BaseDados.Parametros(("utilizador", utilizador))).FirstOrDefault();
        }

        /// <summary>
        /// The search matches the user, name, e-mail or tax number; naoConfirmados true gives only the accounts still to confirm, false only the confirmed ones.
        /// </summary>
        public List<UtilizadoresModel> DevolveUtilizadores(string search, bool? naoConfirmados)
        {
            // An empty search skips the text match; e.g. "123" matches any account whose login,
            // name, e-mail or tax number contains it. With naoConfirmados true the test becomes
            // ContaConfirmada <> 1, which keeps the unconfirmed accounts.
            return BaseDados.DevolveLista<UtilizadoresModel>(con, @"SELECT * FROM tbWeb_Utilizadores
                WHERE (@search = '' OR Utilizador LIKE CONCAT('%', @search, '%') OR Nome LIKE CONCAT('%', @search, '%') OR Email LIKE CONCAT('%', @search, '%') OR NifRegisto LIKE CONCAT('%', @search, '%'))
                  AND (@naoConfirmados IS NULL OR ContaConfirmada <> @naoConfirmados)
                ORDER BY Utilizador", BaseDados.Parametros(("search", search ?? ""), ("naoConfirmados", naoConfirmados)));
        }

        /// <summary>
        /// A new account is active and waits for its confirmation.
        /// </summary>
        public bool AdicionaRegisto(UtilizadoresModel model, ref string saiMensagem)
        {
            // Ativo is written as 1 here, while ContaConfirmada and Validado come from the model.
            return BaseDados.Escreve(con, @"INSERT INTO tbWeb_Utilizadores (Utilizador, IdCliente, NifRegisto, Email, Nome, SenhaAcesso, ChaveDesbloqueio, Chave, Morada, CodigoPostal, Localidade, Telemovel, Genero, Ativo, ContaConfirmada, Validado)
                VALUES (@Utilizador, @IdCliente, @NifRegisto, @Email, @Nome, @SenhaAcesso, @ChaveDesbloqueio, @Chave, @Morada, @CodigoPostal, @Localidade, @Telemovel, @Genero, 1, @ContaConfirmada, @Validado)",
                BaseDados.Parametros(model), out saiMensagem);
        }

        public bool AlteraRegisto(UtilizadoresModel model, ref string saiMensagem)
        {
            // Every column but the user name is overwritten, the password and keys included. The
            // model must therefore carry the account's current values for anything not meant to
            // change.
            return BaseDados.Escreve(con, @"UPDATE tbWeb_Utilizadores SET IdCliente = @IdCliente, NifRegisto = @NifRegisto, Email = @Email, Nome = @Nome, SenhaAcesso = @SenhaAcesso, ChaveDesbloqueio = @ChaveDesbloqueio,
                Chave = @Chave, Morada = @Morada, CodigoPostal = @CodigoPostal, Localidade = @Localidade, Telemovel = @Telemovel, Genero = @Genero, Ativo = @Ativo, ContaConfirmada = @ContaConfirmada, Validado = @Validado
                WHERE Utilizador = @Utilizador", BaseDados.Parametros(model), out saiMensagem, "Conta não existe!");
        }

        public bool ApagaRegisto(UtilizadoresModel model, out string saiMensagem)
        {
            // Only the model's Utilizador is used to find the row.
            return BaseDados.Escreve(con, "DELETE FROM tbWeb_Utilizadores WHERE Utilizador = @Utilizador", BaseDados.Parametros(model), out saiMensagem, "Conta não existe!");
        }
    }
}
