/*
 * Reads tbMesas rows through a SQL file and updates a single row with an inline statement.
 */
using System.Collections.Generic;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbMesas_Dal
    {
        private readonly string con;

        public tbMesas_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0, an empty table code, branch 0 and zone 0 filter nothing.
        /// </summary>
        public List<tbMesas_Model> DevolveRegistos(int inCodigo, string teCodigo, int inFilial, int inZona, string ficheiroSql)
        {
            // Null texts become empty, so the query can skip those filters.
            return BaseDados.DevolveLista<tbMesas_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("inCodigo", inCodigo), ("teCodigo", teCodigo ?? ""), ("inFilial", inFilial), ("inZona", inZona)));
        }

        public bool AtualizaRegisto(tbMesas_Model model, out string saiMensagem)
        {
            // The update replaces code, description, branch, zone and the loOcupada flag together,
            // so changing only the occupied flag still needs the rest of the row in the model.
            return BaseDados.Escreve(con, "UPDATE tbMesas SET teCodigo = @teCodigo, teDescricao = @teDescricao, inFilial = @inFilial, inZona = @inZona, " +
                "loOcupada = @loOcupada WHERE inCodigo = @inCodigo", BaseDados.Parametros(model), out saiMensagem, "A mesa " + model.inCodigo + " não existe.");
        }
    }
}
