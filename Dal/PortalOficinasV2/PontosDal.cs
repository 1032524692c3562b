/*
 * Lists a client's sales documents of the chosen types from tbVendas_Cabecalhos, using the Gestoc
 * connection read at construction. It counts them with the same filter before reading one page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model.PortalOficinasV2;

namespace Dal.PortalOficinasV2
{
    public class PontosDal
    {
        private readonly string con = Ligacao.Gestoc();

        /// <summary>
        /// The client's sales documents of the given types (the ones that earn points), newest first.
        /// </summary>
        public List<PontosModel> DevolveTodos(int pagina, int numeroRegistos, int idCliente, List<string> documentos, out int totalRegistos)
        {
            var parametros = BaseDados.Parametros(("idCliente", idCliente));
            // One placeholder per type keeps the values bound, and documentos must not be null.
            // For ["FT", "VD"] the list is @tipo0, @tipo1; an empty list gives IN (NULL), which
            // matches no row, so the count is 0.
            for (int i = 0; i < documentos.Count; i++) parametros["tipo" + i] = documentos[i];
            string tipos = documentos.Any() ? string.Join(", ", documentos.Select((x, i) => "@tipo" + i)) : "NULL";
            string filtro = $"WHERE inEntidade = @idCliente AND teDocumento_Tipo IN ({tipos}) ";
            totalRegistos = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbVendas_Cabecalhos " + filtro, parametros));
            return BaseDados.DevolveLista<PontosModel>(con, "SELECT teDocumento_Tipo AS TipoDocumento, inDocumento_Numero AS NumeroDocumento, dhData_Emissao AS Data, moTotal_Liquido AS Valor FROM tbVendas_Cabecalhos "
                + filtro + "ORDER BY dhData_Emissao DESC, inDocumento_Numero DESC LIMIT @inicio, @numeroRegistos", parametros.Paginacao(pagina, numeroRegistos));
        }
    }
}
