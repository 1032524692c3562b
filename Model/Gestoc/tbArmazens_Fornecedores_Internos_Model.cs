/*
 * Links a warehouse to an internal supplier's code and name.
 */
using System;

namespace Model.Gestoc
{
    public class tbArmazens_Fornecedores_Internos_Model
    {
        public int byArmazem { get; set; }
        public int inFornecedor { get; set; }
        public string teFornecedor_Nome { get; set; }
    }
}
