using System.Collections.Generic;
using Dal.GestocOnline.Model.Contactos;
using Dal.ZensazoOnline.Model.Contactos;

namespace Dal.GestocOnline.Data.Contactos.Classes
{
    /// <summary>
    /// The contacts (prospective clients) with their descriptions resolved, and each one's prospecting checklist.
    /// </summary>
    public class Contactos_Dal
    {
        private readonly string con;

        public Contactos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Code 0 and an empty name leave their filter open; the name matches in part.
        /// </summary>
        public List<Contactos_Model> DevolveRegistos(int inCodigo, string nome, string ficheiroSql)
        {
            return BaseDados.DevolveLista<Contactos_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("inCodigo", inCodigo), ("nome", nome ?? "")));
        }

        public List<Contactos_Prospecao_Model> DevolveProspecao(int inContacto, string ficheiroSql)
        {
            return BaseDados.DevolveLista<Contactos_Prospecao_Model>(con, BaseDados.LeSql(ficheiroSql), BaseDados.Parametros(("inContacto", inContacto)));
        }
    }
}
