/*
 * Reads contacts and their prospecting entries from the Gestoc database. Each query loads its SQL
 * from a file in Querys/Gestoc_Online and converts rows with its own translator.
 */
using System.Collections.Generic;
using System.Web;
using Logic.GestocOnline.ValdaZo.Configuracoes.Classes;
using Dal.GestocOnline.Data.Contactos.Classes;
using Logic.GestocOnline.Data.Contactos.Interfaces;
using Logic.GestocOnline.Model.Contactos;
using Logic.GestocOnline.Translate.Contactos;
using Logic.ZensazoOnline.Translate.Contactos;

namespace Logic.GestocOnline.Data.Contactos.Classes
{
    public class Contactos_Logic : IContactos_Logic
    {
        private Contactos_Dal contactosDal = new Contactos_Dal(new Configuracoes_Logic().DevolveRegistoUnico("Global_ConnectionGestoc").Valor);
        /// <summary>
        /// Mapped from the current HTTP request when the object is created, so one must exist.
        /// </summary>
        private readonly string pastaFicheirosSql = HttpContext.Current.Server.MapPath("~/Querys/Gestoc_Online/");

        public List<Contactos_Model> DevolveRegistos(int inCodigo, string nome)
        {
            string ficheiroSql = pastaFicheirosSql + "Contactos.sql";
            return Contactos_Translate.ToLogicObject(contactosDal.DevolveRegistos(inCodigo, nome, ficheiroSql));

        }

        /// <summary>
        /// inContacto selects whose prospecting entries the Prospecao.sql query returns.
        /// </summary>
        public List<Contactos_Prospecao_Model> DevolveProspecao(int inContacto)
        {
            string ficheiroSql = pastaFicheirosSql + "Prospecao.sql";
            return Contactos_Prospecao_Translate.ToLogicObject(contactosDal.DevolveProspecao(inContacto, ficheiroSql));
        
        }

    }
}
