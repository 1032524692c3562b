/*
 * Holds one promotion file name as a single string.
 */
using System;
using System.Collections.Generic;

namespace Model.PortalOficinasV2
{
    public class PromocoesFicheiroModel
    {
        public string Ficheiro { get; set; }
    }
}
