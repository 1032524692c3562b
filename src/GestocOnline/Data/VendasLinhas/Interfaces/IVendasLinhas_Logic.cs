/*
 * Contract returning the lines of one sales document, identified by its number and document type.
 */
using Logic.GestocOnline.Model.Artigos;
using System.Collections.Generic;

namespace Logic.GestocOnline.Data.VendasLinhas.Interfaces
{
    interface IVendasLinhas_Logic
    {
        List<VendasLinhas_Model> DevolveLinhasDocumento(int numeroDocumento, string tipoDocumento);
    }
}
