/*
 * Builds the list of document types that count for points from the DocumentosPontos setting. It
 * hands that list to PontosDal for a paged query of one client's point records.
 */
using Dal.PortalOficinasV2;
using Logic.Zensazo;
using Model.Gestoc;
using Model.PortalOficinasV2;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace Logic.PortalOficinasV2
{
    public class PontosLogic
    {
        public List<PontosModel> DevolveRegistos(int idCliente , int pagina, int nRegistos, out int totalRegistos)
        {
            List<string> documentosRenribexPontos = new List<string>();
            string documentos = ConfigurationManager.AppSettings["DocumentosPontos"];
            // For example, a setting of "A;;B; " yields A and B. Empty and whitespace-only pieces
            // are dropped, so stray separators add no filter values.
            documentosRenribexPontos.AddRange(documentos.Split(';').Where(x => !string.IsNullOrWhiteSpace(x)));

            PontosDal dal = new PontosDal();

            return dal.DevolveTodos(pagina, nRegistos, idCliente, documentosRenribexPontos, out totalRegistos);
          
        }


    }
}
