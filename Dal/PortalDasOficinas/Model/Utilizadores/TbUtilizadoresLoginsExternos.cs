/*
 * Data holder for a link between a login and an external provider: FornecedorLogin names the
 * provider and ChaveLogin holds its key, plus audit fields.
 */
using System;

namespace PortalDasOficinas.Dal.Model.PortalDasOficinas.Utilizadores
{
    public class TbUtilizadoresLoginsExternos
    {
        public string Utilizador { get; set; }
        public string FornecedorLogin { get; set; }
        public string ChaveLogin { get; set; }
        public string UtilizadorCriacao { get; set; }
        public string UtilizadorAlteracao { get; set; }
        public DateTime DataCriacao { get; set; }
        public DateTime DataAlteracao { get; set; }
    }
}
