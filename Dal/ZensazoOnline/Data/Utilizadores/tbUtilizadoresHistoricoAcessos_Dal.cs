/*
 * Lists and appends login-attempt records, each call running inline SQL through BaseDados on the
 * stored connection string.
 */
using System.Collections.Generic;
using Dal.GestocOnline.Model.Utilizadores;

namespace Dal.ZensazoOnline.Data.Utilizadores.Classes
{
    /// <summary>
    /// The log of login attempts, newest first; an empty user lists every user's. Every row carries the count of all (TotalLinhas).
    /// </summary>
    public class tbUtilizadoresHistoricoAcessos_Dal
    {
        private readonly string con;

        public tbUtilizadoresHistoricoAcessos_Dal(string con)
        {
            this.con = con;
        }

        public List<tbUtilizadoresHistoricoAcessos_Model> DevolveRegistos(int numeroPagina, int numeroRegistos, string utilizador)
        {
            // A null user becomes an empty string, which the WHERE clause treats as no filter.
            // Paginacao supplies @inicio and @numeroRegistos for LIMIT, and ties on DataAcesso are
            // ordered by Id so that pages keep a stable order.
            return BaseDados.DevolveLista<tbUtilizadoresHistoricoAcessos_Model>(con, "SELECT Id, Utilizador, GrupoUtilizador, IpExterno, IpInterno, NomeComputador, DataAcesso, Resultado, " +
                "COUNT(*) OVER () AS TotalLinhas FROM tbUtilizadoresHistoricoAcessos WHERE (@utilizador = '' OR Utilizador = @utilizador) " +
                "ORDER BY DataAcesso DESC, Id LIMIT @inicio, @numeroRegistos",
                BaseDados.Parametros(("utilizador", utilizador ?? "")).Paginacao(numeroPagina, numeroRegistos));
        }

        public bool NovoLogLogin(tbUtilizadoresHistoricoAcessos_Model registo, out string saiMensagem)
        {
            // Id is written from the model rather than left to the database.
            return BaseDados.Escreve(con, "INSERT INTO tbUtilizadoresHistoricoAcessos (Id, Utilizador, GrupoUtilizador, IpExterno, IpInterno, NomeComputador, DataAcesso, Resultado) " +
                "VALUES (@Id, @Utilizador, @GrupoUtilizador, @IpExterno, @IpInterno, @NomeComputador, @DataAcesso, @Resultado)", BaseDados.Parametros(registo), out saiMensagem);
        }
    }
}
