using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbViaturas_Cilindradas_Dal
    {
        private readonly string con;

        public tbViaturas_Cilindradas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0, an empty description and article 0 filter nothing.
        /// </summary>
        public List<tbViaturas_Cilindradas_Model> DevolveRegistos(int inCodigo, string teDescricao, int inArtigo, string ficheiroSql)
        {
            // A null description becomes "", so null and empty filter the same way.
            return BaseDados.DevolveLista<tbViaturas_Cilindradas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("teDescricao", teDescricao ?? ""), ("inArtigo", inArtigo)));
        }

        /// <summary>
        /// The new code, or 0 with the database's message.
        /// </summary>
        public int AdicionaRegisto(tbViaturas_Cilindradas_Model modelo, out string saiMensagem)
        {
            // inCodigo is not inserted; saiId carries the database's new code.
            BaseDados.EscreveNovo(con, "INSERT INTO tbViaturas_Cilindradas (teDescricao, inArtigo) VALUES (@teDescricao, @inArtigo)", BaseDados.Parametros(modelo),
                out int saiId, out saiMensagem);
            return saiId;
        }

        public bool AlteraRegisto(tbViaturas_Cilindradas_Model modelo, out string saiMensagem)
        {
            // Both teDescricao and inArtigo are overwritten. To change one, send the other's
            // current value.
            return BaseDados.Escreve(con, "UPDATE tbViaturas_Cilindradas SET teDescricao = @teDescricao, inArtigo = @inArtigo WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(modelo), out saiMensagem, "Cilindrada inexistente: " + modelo.inCodigo);
        }

        public bool ApagaRegisto(int inCodigo, out string saiMensagem)
        {
            // The text names the code asked for, e.g. "Cilindrada inexistente: 12".
            return BaseDados.Escreve(con, "DELETE FROM tbViaturas_Cilindradas WHERE inCodigo = @inCodigo", BaseDados.Parametros(("inCodigo", inCodigo)),
                out saiMensagem, "Cilindrada inexistente: " + inCodigo);
        }
    }
}
