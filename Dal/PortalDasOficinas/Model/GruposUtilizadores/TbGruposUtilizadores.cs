/*
 * Data holder for one user group; TbGruposUtilizadoresDal leaves Id to the database on insert and
 * never rewrites UtilizadorCriacao or DataCriacao on update.
 */
using System;

namespace PortalDasOficinas.Dal.Model.PortalDasOficinas.GruposUtilizadores
{
    public class TbGruposUtilizadores
    {
        public int Id { get; set; }
        public string CodigoSoftware { get; set; }
        public string Designacao { get; set; }
        public bool EntidadeCliente { get; set; }
        public bool Ativo { get; set; }
        public bool Defeito { get; set; }
        public string UtilizadorCriacao { get; set; }
        public string UtilizadorAlteracao { get; set; }
        public DateTime DataCriacao { get; set; }
        public DateTime DataAlteracao { get; set; }
    }
}
