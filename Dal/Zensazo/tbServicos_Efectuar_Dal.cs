/*
 * Reads, adds, changes and deletes services to perform, all on the connection string given at
 * construction. The read runs a query loaded from a file, while the writes use fixed statements
 * whose values come from the whole model through BaseDados.Parametros(modelo), so the model's
 * property names must match the @ names in each statement.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbServicos_Efectuar_Dal
    {
        private readonly string con;

        public tbServicos_Efectuar_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0, group 0 and an empty designation filter nothing.
        /// </summary>
        public List<tbServicos_Efectuar_Model> DevolveRegistos(int inCodigo, int inGrupo, string teDesignacao, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbServicos_Efectuar_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("inGrupo", inGrupo), ("teDesignacao", teDesignacao ?? "")));
        }

        /// <summary>
        /// The new inCodigo, or 0 with the database's message.
        /// </summary>
        public int AdicionaRegisto(tbServicos_Efectuar_Model modelo, out string saiMensagem)
        {
            // The insert leaves inCodigo out of its column list; EscreveNovo hands the new key
            // back through saiId, and that value is what the method returns.
            BaseDados.EscreveNovo(con, "INSERT INTO tbServicos_Efectuar (inGrupo, teDesignacao) VALUES (@inGrupo, @teDesignacao)", BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AlteraRegisto(tbServicos_Efectuar_Model modelo, out string saiMensagem)
        {
            // The last argument names the code that was targeted, e.g. 'Registo inexistente: 12'
            // when modelo.inCodigo is 12.
            return BaseDados.Escreve(con, "UPDATE tbServicos_Efectuar SET inGrupo = @inGrupo, teDesignacao = @teDesignacao WHERE inCodigo = @inCodigo", BaseDados.Parametros(modelo), out saiMensagem,
                "Registo inexistente: " + modelo.inCodigo);
        }

        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbServicos_Efectuar WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", inCodigo)), out saiMensagem,
                "Registo inexistente: " + inCodigo);
        }
    }
}
