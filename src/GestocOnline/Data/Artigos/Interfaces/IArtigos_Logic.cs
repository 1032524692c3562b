/*
 * Contract for reading accumulated article records for one article id.
 */
using Logic.GestocOnline.Model.Artigos;
using System.Collections.Generic;

namespace Logic.GestocOnline.Data.Artigos.Interfaces
{
    interface IArtigos_Logic
    {
        List<ArtigosAcumulados_Model> DevolveRegistos(int idArtigo);
    }
}
