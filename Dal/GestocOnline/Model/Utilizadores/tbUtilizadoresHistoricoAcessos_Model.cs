/*
 * Records one access: user, group, external and internal IP, computer name, access time and result
 * text. Each record also carries a TotalLinhas count beside its own data.
 */
using System;

namespace Dal.GestocOnline.Model.Utilizadores
{
    public class tbUtilizadoresHistoricoAcessos_Model
    {
        public string Id { get; set; }

        public string Utilizador { get; set; }

        public string GrupoUtilizador { get; set; }

        public string IpExterno { get; set; }

        public string IpInterno { get; set; }

        public string NomeComputador { get; set; }

        public DateTime DataAcesso { get; set; }

        public string Resultado { get; set; }

        public int TotalLinhas { get; set; }
    }
}
