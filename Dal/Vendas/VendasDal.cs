/*
 * Pages through the sales document headers of one plate and also counts all of them.
 */
using System;
using System.Collections.Generic;
using Model.Vendas;

namespace Dal.Vendas
{
    public class VendasDal
    {
        private readonly string con;

        public VendasDal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The plate's sales documents, newest first; page 0 brings them all.
        /// </summary>
        public List<VendasModel> DevolveRegistosMatricula(string matricula, int pagina, int nRegistos, out int totalRegistos)
        {
            // A null plate is sent as an empty string, and the same dictionary serves both the
            // count and the list.
            var parametros = BaseDados.Parametros(("matricula", matricula ?? ""));
            // The total covers every document of the plate, not just the page returned.
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbVendas_Cabecalhos WHERE teMatricula = @matricula", parametros));
            // Any pagina of 0 or less sends a null page and size to Paginacao, and nRegistos is
            // then ignored. Ties on date are ordered by type and then by number descending.
            return BaseDados.DevolveLista<VendasModel>(con,
                "SELECT teDocumento_Tipo, inDocumento_Numero, dhData_Emissao, inEntidade, moTotal_Liquido, teMatricula FROM tbVendas_Cabecalhos " +
                "WHERE teMatricula = @matricula ORDER BY dhData_Emissao DESC, teDocumento_Tipo, inDocumento_Numero DESC LIMIT @inicio, @numeroRegistos",
                parametros.Paginacao(pagina > 0 ? pagina : (int?)null, pagina > 0 ? nRegistos : (int?)null));
        }
    }
}
