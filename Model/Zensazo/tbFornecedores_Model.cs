/*
 * Holds fourteen values: the int inCodigo, eleven strings, the int byMercado_Tipo and the bool
 * loInactivo, which is false until set. No field is validated or derived from another.
 */
using System;

namespace Model.Zensazo
{
    public class tbFornecedores_Model
    {
        public int inCodigo { get; set; }
        public string teNome { get; set; }
        public string teContribuinte { get; set; }
        public string teMorada { get; set; }
        public string teCodigo_Postal { get; set; }
        public string teLocalidade { get; set; }
        public string nmLocalidadeDescricao { get; set; }
        public string nmCodigoPostalDescricao { get; set; }
        public string tePais { get; set; }
        public string teTelefone { get; set; }
        public string teTelemovel { get; set; }
        public string teEmail { get; set; }
        public int byMercado_Tipo { get; set; }
        public bool loInactivo { get; set; }
    }
}
