/*
 * Keeps service groups through a filtered read from a SQL file and fixed insert, update and delete
 * statements, each on the connection string given at construction. Null teCodigo and teDesignacao
 * filters become empty strings before binding, and the writes bind every property of the model by
 * name.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbServicos_Grupos_Dal
    {
        private readonly string con;

        public tbServicos_Grupos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Group 0 and empty texts filter nothing.
        /// </summary>
        public List<tbServicos_Grupos_Model> DevolveRegistos(int inGrupo, string teCodigo, string teDesignacao, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbServicos_Grupos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inGrupo", inGrupo), ("teCodigo", teCodigo ?? ""), ("teDesignacao", teDesignacao ?? "")));
        }

        /// <summary>
        /// The new inGrupo, or 0 with the database's message.
        /// </summary>
        public int AdicionaRegisto(tbServicos_Grupos_Model modelo, out string saiMensagem)
        {
            // inGrupo is not in the column list, so the key comes back from EscreveNovo in saiId
            // rather than from the model.
            BaseDados.EscreveNovo(con, "INSERT INTO tbServicos_Grupos (teCodigo, teDesignacao) VALUES (@teCodigo, @teDesignacao)", BaseDados.Parametros(modelo), out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AlteraRegisto(tbServicos_Grupos_Model modelo, out string saiMensagem)
        {
            // The WHERE uses modelo.inGrupo, so the model must carry the key of an existing group;
            // the text passed last names it, e.g. 'Registo inexistente: 4'.
            return BaseDados.Escreve(con, "UPDATE tbServicos_Grupos SET teCodigo = @teCodigo, teDesignacao = @teDesignacao WHERE inGrupo = @inGrupo", BaseDados.Parametros(modelo), out saiMensagem,
                "Registo inexistente: " + modelo.inGrupo);
        }

        public bool ApagaRegisto(int inGrupo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbServicos_Grupos WHERE inGrupo = @inGrupo", BaseDados.Parametros(("inGrupo", inGrupo)), out saiMensagem,
                "Registo inexistente: " + inGrupo);
        }
    }
}
