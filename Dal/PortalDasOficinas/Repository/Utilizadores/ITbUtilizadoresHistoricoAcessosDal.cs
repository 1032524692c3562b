/*
 * Contract for the access history: rows are listed in full or for one login and appended, with no
 * update or delete offered.
 */
using System.Collections.Generic;
using PortalDasOficinas.Dal.Model.PortalDasOficinas.Utilizadores;

namespace PortalDasOficinas.Dal.Repository.PortalDasOficinas.Utilizadores
{
    public interface ITbUtilizadoresHistoricoAcessosDal
    {
        List<TbUtilizadoresHistoricoAcessos> DevolveTodos();
        List<TbUtilizadoresHistoricoAcessos> DevolveRegistoPeloUtilizador(string utilizador);
        bool AdicionaRegisto(TbUtilizadoresHistoricoAcessos modelo, out string saiMensagem, out int saiId);
    }
}
