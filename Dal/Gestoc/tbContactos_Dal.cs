using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbContactos_Dal
    {
        private readonly string con;

        public tbContactos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The name matches in part; a null client filters nothing.
        /// </summary>
        public List<tbContactos_Model> DevolveRegistos(string teNome, int? inCliente, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbContactos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("teNome", teNome ?? ""), ("inCliente", inCliente)));
        }

        /// <summary>
        /// The new code, or 0 with the reason in saiMensagem.
        /// </summary>
        public int NovoContacto(tbContactos_Model modelo, out string saiMensagem)
        {
            BaseDados.EscreveNovo(con, "INSERT INTO tbContactos (teNome, inCliente, teTelefone, teEmail) VALUES (@teNome, @inCliente, @teTelefone, @teEmail)",
                BaseDados.Parametros(modelo), out int codigo, out saiMensagem);
            return codigo;
        }
    }
}
