using System.Collections.Generic;
using Model.AnaliseGrafica;

namespace Dal.Zensazo
{
    public class ClientesDocumentos_Dal
    {
        private readonly string con;

        public ClientesDocumentos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Documents of the ';'-separated types per day of the last 15 days; days without any are left out.
        /// </summary>
        public List<DocumentosClientesUltimos15Dias_Model> DocumentosUltimos15Dias(string ficheiroSql, string documentos)
        {
            return BaseDados.DevolveLista<DocumentosClientesUltimos15Dias_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("documentos", (documentos ?? "").Replace(';', ','))));
        }
    }
}
