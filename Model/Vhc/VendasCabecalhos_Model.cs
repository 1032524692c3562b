using System;
using System.Collections.Generic;

namespace Model.Vhc
{
    /// <summary>
    /// A sales document header as the vehicle health check reads and sends it.
    /// </summary>
    public class VendasCabecalhos_Model
    {
        public string teDocumento_Tipo { get; set; }

        public int inDocumento_Numero { get; set; }

        public int inEntidade { get; set; }

        public string teNome { get; set; }

        public string teContribuinte { get; set; }

        public string teProcesso { get; set; }

        public int byArmazem { get; set; }

        public DateTime dhData_Emissao { get; set; }

        public decimal moTotal_Liquido { get; set; }

        public List<Linhas_Model> linhasDocumento { get; set; }
    }
}
