/*
 * Holds one availability window, from a start to an end time, for a group id.
 */
using System;

namespace Model.PortalDasOficinas
{
    public class Vagas_Model
    {
        public int IdGrupoGestoc { get; set; }

        public DateTime DataInicio { get; set; }

        public DateTime DataFim { get; set; }
    }
}
