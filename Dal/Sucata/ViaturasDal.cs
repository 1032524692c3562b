/*
 * Reads vehicle rows from tbViaturas, either one by plate or all of them for export, using the
 * shared column list in Selecao.
 */
using System.Collections.Generic;
using System.Linq;
using Model.Sucata;

namespace Dal.Sucata
{
    public class ViaturasDal
    {
        /// <summary>
        /// Ends with a space so that a WHERE or ORDER BY can be appended directly.
        /// </summary>
        private const string Selecao = "SELECT teMatricula, teMarca, teModelo, teCombustivel, loInativo FROM tbViaturas ";
        private readonly string con;

        public ViaturasDal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Null when no vehicle has the plate.
        /// </summary>
        public ViaturasModel DevolveDadosViatura(string matricula)
        {
            return BaseDados.DevolveLista<ViaturasModel>(con, Selecao + "WHERE teMatricula = @matricula", BaseDados.Parametros(("matricula", matricula))).FirstOrDefault();
        }

        public List<ViaturasListagemModel> DevolveViaturasExcel()
        {
            // Returns every vehicle, inactive ones included, ordered by plate and with no paging.
            return BaseDados.DevolveLista<ViaturasListagemModel>(con, Selecao + "ORDER BY teMatricula");
        }
    }
}
