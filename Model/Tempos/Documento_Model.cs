/*
 * Carries a document header and a list of LinhaGenerica_Model lines. It can fill the header from a
 * tbVendas_Cabecalhos_Model through LinhaGenerica_Model.Copia, which copies by reflection.
 */
using System;
using System.Collections.Generic;
using Model.Zensazo;

namespace Model.Tempos
{
    /// <summary>
    /// A sales document's header with its lines, whatever table they come from.
    /// </summary>
    public class Documento_Model
    {
        public string teDocumento_Tipo { get; set; }
        public int inDocumento_Numero { get; set; }
        public int byTipo { get; set; }
        public int inEntidade { get; set; }
        public string teNome { get; set; }
        public string teProcesso { get; set; }
        public int byArmazem { get; set; }
        public int byFilial { get; set; }
        public DateTime dhData_Emissao { get; set; }
        public decimal moTotal_Mercadoria { get; set; }
        public decimal moTotal_Iva { get; set; }
        public decimal moTotal_Liquido { get; set; }
        /// <summary>
        /// The initialiser runs before any constructor body, so Linhas is an empty, non-null list
        /// right after construction and callers can add lines at once.
        /// </summary>
        public List<LinhaGenerica_Model> Linhas { get; set; } = new List<LinhaGenerica_Model>();

        public Documento_Model()
        {
        }

        public Documento_Model(tbVendas_Cabecalhos_Model cabecalho)
        {
            // Copia fills only the properties whose names match exactly and whose values are
            // non-null and convertible, and this constructor adds no lines itself.
            LinhaGenerica_Model.Copia(cabecalho, this);
        }
    }
}
