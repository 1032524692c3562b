/*
 * Links users to external login providers in tbUtilizadoresLoginsExternos. A row is identified by
 * the login and provider pair, and it is found either by that pair or by provider plus the
 * provider's key, so the key alone leads back to a local user. Rows are added, listed, checked and
 * deleted, never updated, and saiId is always 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dal;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Utilizadores;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.Utilizadores
{
    public class TbUtilizadoresLoginsExternosDal : ITbUtilizadoresLoginsExternosDal
    {
        private readonly string con;

        public TbUtilizadoresLoginsExternosDal(string con)
        {
            this.con = con;
        }

        public List<TbUtilizadoresLoginsExternos> DevolveTodos()
        {
            // Grouped by user, then by provider.
            return BaseDados.DevolveLista<TbUtilizadoresLoginsExternos>(con, "SELECT * FROM tbUtilizadoresLoginsExternos ORDER BY Utilizador, FornecedorLogin");
        }

        public List<TbUtilizadoresLoginsExternos> DevolveRegistoPeloUtilizador(string utilizador)
        {
            // Every provider linked to one login, ordered by provider name.
            return BaseDados.DevolveLista<TbUtilizadoresLoginsExternos>(con, "SELECT * FROM tbUtilizadoresLoginsExternos WHERE Utilizador = @utilizador ORDER BY FornecedorLogin",
                BaseDados.Parametros(("utilizador", utilizador)));
        }

        public TbUtilizadoresLoginsExternos DevolveRegistoPeloFornecedorLogin(string fornecedorLogin, string chaveLogin)
        {
            // Null when no row has this provider and key; if several do, the first one returned
            // wins.
            return BaseDados.DevolveLista<TbUtilizadoresLoginsExternos>(con, "SELECT * FROM tbUtilizadoresLoginsExternos WHERE FornecedorLogin = @fornecedorLogin AND ChaveLogin = @chaveLogin",
                BaseDados.Parametros(("fornecedorLogin", fornecedorLogin), ("chaveLogin", chaveLogin))).FirstOrDefault();
        }

        public TbUtilizadoresLoginsExternos DevolveRegistoPeloFornecedorLoginUtilizador(string fornecedorLogin, string utilizador)
        {
            // Null when the user has no link with that provider.
            return BaseDados.DevolveLista<TbUtilizadoresLoginsExternos>(con, "SELECT * FROM tbUtilizadoresLoginsExternos WHERE FornecedorLogin = @fornecedorLogin AND Utilizador = @utilizador",
                BaseDados.Parametros(("fornecedorLogin", fornecedorLogin), ("utilizador", utilizador))).FirstOrDefault();
        }

        public bool AdicionaRegisto(TbUtilizadoresLoginsExternos modelo, out string saiMensagem, out int saiId)
        {
            // There is no generated key to report in saiId, and Escreve receives no not-found
            // message for the insert.
            saiId = 0;
            return BaseDados.Escreve(con, @"INSERT INTO tbUtilizadoresLoginsExternos (Utilizador, FornecedorLogin, ChaveLogin, UtilizadorCriacao, UtilizadorAlteracao, DataCriacao, DataAlteracao)
                VALUES (@Utilizador, @FornecedorLogin, @ChaveLogin, @UtilizadorCriacao, @UtilizadorAlteracao, @DataCriacao, @DataAlteracao)", BaseDados.Parametros(modelo), out saiMensagem);
        }

        public bool ApagaRegisto(string utilizador, string fornecedorLogin, out string saiMensagem, out int saiId)
        {
            saiId = 0;
            // Only the link for this one provider is removed; the user's other providers stay.
            return BaseDados.Escreve(con, "DELETE FROM tbUtilizadoresLoginsExternos WHERE Utilizador = @utilizador AND FornecedorLogin = @fornecedorLogin",
                BaseDados.Parametros(("utilizador", utilizador), ("fornecedorLogin", fornecedorLogin)), out saiMensagem, "Registo não encontrado.");
        }

        public bool VerificaSeExiste(string utilizador, string fornecedorLogin)
        {
            // True when at least one row links the login to the provider; Convert.ToInt64 accepts
            // whatever integer type the driver gives for COUNT(*).
            return Convert.ToInt64(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbUtilizadoresLoginsExternos WHERE Utilizador = @utilizador AND FornecedorLogin = @fornecedorLogin",
                BaseDados.Parametros(("utilizador", utilizador), ("fornecedorLogin", fornecedorLogin)))) > 0;
        }
    }
}
