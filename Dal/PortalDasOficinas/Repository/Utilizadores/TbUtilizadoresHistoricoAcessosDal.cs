/*
 * Logs and reads user access history in tbUtilizadoresHistoricoAcessos; rows are only inserted and
 * listed here, never changed or deleted.
 */
using System.Collections.Generic;
using Dal;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Utilizadores;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.Utilizadores
{
    public class TbUtilizadoresHistoricoAcessosDal : ITbUtilizadoresHistoricoAcessosDal
    {
        private readonly string con;

        public TbUtilizadoresHistoricoAcessosDal(string con)
        {
            this.con = con;
        }

        public List<TbUtilizadoresHistoricoAcessos> DevolveTodos()
        {
            // Newest access first; Id DESC breaks ties between accesses logged at the same time.
            return BaseDados.DevolveLista<TbUtilizadoresHistoricoAcessos>(con, "SELECT * FROM tbUtilizadoresHistoricoAcessos ORDER BY DataAcesso DESC, Id DESC");
        }

        public List<TbUtilizadoresHistoricoAcessos> DevolveRegistoPeloUtilizador(string utilizador)
        {
            // Same ordering, limited to one login.
            return BaseDados.DevolveLista<TbUtilizadoresHistoricoAcessos>(con, "SELECT * FROM tbUtilizadoresHistoricoAcessos WHERE Utilizador = @utilizador ORDER BY DataAcesso DESC, Id DESC",
                BaseDados.Parametros(("utilizador", utilizador)));
        }

        public bool AdicionaRegisto(TbUtilizadoresHistoricoAcessos modelo, out string saiMensagem, out int saiId)
        {
            // Id is left to the database; EscreveNovo returns the new one through saiId, and the
            // flag it returns is passed on.
            return BaseDados.EscreveNovo(con, @"INSERT INTO tbUtilizadoresHistoricoAcessos (GrupoUtilizador, Utilizador, IpExterno, IpInterno, DataAcesso, NomeComputador, Resultado)
                VALUES (@GrupoUtilizador, @Utilizador, @IpExterno, @IpInterno, @DataAcesso, @NomeComputador, @Resultado)", BaseDados.Parametros(modelo), out saiId, out saiMensagem);
        }
    }
}
