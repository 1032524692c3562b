/*
 * Holds an int key, an int inArtigo, twenty string slots from teCampo1 to teCampo20, a string
 * teMatricula, a decimal nuStock, a DateTime and a string teUtilizador. The teCampo slots are
 * separate properties rather than a collection. Code that fills or reads them must therefore name
 * each slot, and adding a slot means adding a property.
 */
using System;

namespace Model.Gestoc
{
    public class tbWebS_CatalogosArtigos_Model
    {
        public int inCodigo { get; set; }

        public int inArtigo { get; set; }

        public string teCampo1 { get; set; }

        public string teCampo2 { get; set; }

        public string teCampo3 { get; set; }

        public string teCampo4 { get; set; }

        public string teCampo5 { get; set; }

        public string teCampo6 { get; set; }

        public string teCampo7 { get; set; }

        public string teCampo8 { get; set; }

        public string teCampo9 { get; set; }

        public string teCampo10 { get; set; }

        public string teCampo11 { get; set; }

        public string teCampo12 { get; set; }

        public string teCampo13 { get; set; }

        public string teCampo14 { get; set; }

        public string teCampo15 { get; set; }

        public string teCampo16 { get; set; }

        public string teCampo17 { get; set; }

        public string teCampo18 { get; set; }

        public string teCampo19 { get; set; }

        public string teCampo20 { get; set; }

        public string teMatricula { get; set; }

        public decimal nuStock { get; set; }

        public DateTime dhData { get; set; }

        public string teUtilizador { get; set; }
    }
}
