/*
 * An attachment as a file-type string and its raw bytes.
 */
using System;
using System.Collections.Generic;

namespace Model.Gestoc
{
    public class AnexosModel
    {
        public string TipoFicheiro { get; set; }

        public byte[] Bytes { get; set; }
    }
}
