/*
 * Reads and writes branch targets in tbFiliais_Objetivos, building the insert and update column
 * lists from the model's public properties instead of writing them out. Both statements take their
 * values from BaseDados.Parametros(modelo), so every property except inCodigo must match both a
 * table column and a parameter name.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbFiliais_Objetivos_Dal
    {
        private readonly string con;

        private static readonly string[] Colunas = typeof(tbFiliais_Objetivos_Model).GetProperties().Select(p => p.Name).Where(n => n != "inCodigo").ToArray();

        public tbFiliais_Objetivos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0 brings every target.
        /// </summary>
        public List<tbFiliais_Objetivos_Model> DevolveRegisto(int inCodigo, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbFiliais_Objetivos_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("inCodigo", inCodigo)));
        }

        public bool AdicionaRegisto(tbFiliais_Objetivos_Model modelo, ref string saiMensagem)
        {
            if (BaseDados.Escreve(con, "INSERT INTO tbFiliais_Objetivos (" + string.Join(", ", Colunas) + ") VALUES (@" + string.Join(", @", Colunas) + ")",
                BaseDados.Parametros(modelo), out string erro))
                return true;
            // saiMensagem is a ref parameter written only on failure, so after a success it still
            // holds whatever the caller passed in.
            saiMensagem = erro;
            return false;
        }

        public bool AlteraRegisto(tbFiliais_Objetivos_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbFiliais_Objetivos SET " + string.Join(", ", Colunas.Select(c => c + " = @" + c)) + " WHERE inCodigo = @inCodigo",
                BaseDados.Parametros(modelo), out saiMensagem, "O objetivo " + modelo.inCodigo + " não existe.");
        }

        public bool ApagaRegisto(tbFiliais_Objetivos_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbFiliais_Objetivos WHERE inCodigo = @inCodigo", BaseDados.Parametros(modelo), out saiMensagem,
                "O objetivo " + modelo.inCodigo + " não existe.");
        }
    }
}
