/*
 * Contract for reading contacts by code or name, and the prospecting records of one contact.
 */
using Logic.GestocOnline.Model.Contactos;
using System.Collections.Generic;

namespace Logic.GestocOnline.Data.Contactos.Interfaces
{
    public interface IContactos_Logic
    {
        List<Contactos_Model> DevolveRegistos(int inCodigo, string nome);
        List<Contactos_Prospecao_Model> DevolveProspecao(int inContacto);
    }
}
