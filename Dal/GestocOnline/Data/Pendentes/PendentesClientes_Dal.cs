using System.Collections.Generic;
using Dal.ZensazoOnline.Model.Pendentes;

namespace Dal.GestocOnline.Data.Pendentes.Classes
{
    /// <summary>
    /// What each client still owes, leaving out the document types that are not to be counted.
    /// </summary>
    public class PendentesClientes_Dal
    {
        private readonly string con;

        public PendentesClientes_Dal(string con)
        {
            this.con = con;
        }

        public List<PendentesClientes_Model> DevolveRegistos(string ficheiroSql, List<string> documentosExcluidos)
        {
            return BaseDados.DevolveLista<PendentesClientes_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("excluidos", string.Join(",", documentosExcluidos ?? new List<string>()))));
        }

        /// <summary>
        /// The same, for the listed clients only.
        /// </summary>
        public List<PendentesClientes_Model> GruposCliente_DevolveRegistos(string ficheiroSql, List<string> documentosExcluidos, List<int> clientes)
        {
            return BaseDados.DevolveLista<PendentesClientes_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("excluidos", string.Join(",", documentosExcluidos ?? new List<string>())),
                    ("clientes", string.Join(",", clientes ?? new List<int>()))));
        }
    }
}
