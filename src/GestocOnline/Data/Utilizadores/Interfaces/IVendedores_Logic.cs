/*
 * Contract for reading seller records filtered by name.
 */
using Logic.GestocOnline.Model.Utilizadores;
using System.Collections.Generic;

namespace Logic.GestocOnline.Data.Utilizadores.Interfaces
{
    interface IVendedores_Logic
    {
        List<Vendedores_Model> DevolveRegistos(string nome);
    }
}
