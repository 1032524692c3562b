/*
 * Adds rows to tbLocalizacao and looks them up by exact description, both through inline SQL.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Gestoc;

namespace Dal.Gestoc
{
    public class tbLocalizacao_Dal
    {
        private readonly string con;

        public tbLocalizacao_Dal(string con)
        {
            this.con = con;
        }

        public bool AdicionaRegisto(tbLocalizacao_Model model, out int saiId, out string saiMensagem)
        {
            // Returns EscreveNovo's bool as it is, with the new code in saiId.
            return BaseDados.EscreveNovo(con, "INSERT INTO tbLocalizacao (teDescricao) VALUES (@teDescricao)", BaseDados.Parametros(model), out saiId, out saiMensagem);
        }

        /// <summary>
        /// The locations named exactly so.
        /// </summary>
        public List<tbLocalizacao_Model> DevolveRegistos(string localizacao)
        {
            // A null name becomes an empty text, so it finds rows whose description is empty
            // rather than all rows; the lowest codes come first.
            return BaseDados.DevolveLista<tbLocalizacao_Model>(con, "SELECT inCodigo, teDescricao FROM tbLocalizacao WHERE teDescricao = @localizacao ORDER BY inCodigo",
                BaseDados.Parametros(("localizacao", localizacao ?? "")));
        }
    }
}
