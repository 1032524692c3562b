/*
 * Lists the service lines of one document header through a .sql file, passing the document type,
 * number and service as parameters.
 */
using System.Collections.Generic;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbCabecalhos_Servicos_Dal
    {
        private readonly string con;

        public tbCabecalhos_Servicos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The services of one document; service 0 filters nothing.
        /// </summary>
        public List<tbCabecalhos_Servicos_Model> DevolveRegistos(string teDocumento_Tipo, int inDocumento_Numero, int inServico, string ficheiroSql)
        {
            // A null type is sent as an empty string, so the query always receives every
            // parameter.
            return BaseDados.DevolveLista<tbCabecalhos_Servicos_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("teDocumento_Tipo", teDocumento_Tipo ?? ""), ("inDocumento_Numero", inDocumento_Numero), ("inServico", inServico)));
        }
    }
}
