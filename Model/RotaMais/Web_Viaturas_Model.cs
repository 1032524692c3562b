/*
 * Holds a record with teMatricula, short branch, int operator and route, a departure time, an
 * optional arrival time, two kilometre readings and notes.
 */
using System;

namespace Model.RotaMais
{
    public class Web_Viaturas_Model
    {
        public int inCodigo { get; set; }

        public string teMatricula { get; set; }

        public short byFilial { get; set; }

        public int byOperador { get; set; }

        public int inRota { get; set; }

        public DateTime dhSaida { get; set; }

        public DateTime? dhChegada { get; set; }

        public int inQuilometrosSaida { get; set; }

        /// <summary>
        /// Not nullable, so it defaults to 0 while dhChegada can still be null; nothing here ties
        /// the two together.
        /// </summary>
        public int inQuilometrosChegada { get; set; }

        public string teObservacoes { get; set; }
    }
}
