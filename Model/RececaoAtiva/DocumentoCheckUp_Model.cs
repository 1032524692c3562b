/*
 * Groups a check-up document's header, its extra data and its lines into one object.
 */
using System;
using System.Collections.Generic;

namespace Model.RececaoAtiva
{
    public class DocumentoCheckUp_Model
    {
        public tbWeb_DocumentoCheckUpcab_Model Cab { get; set; }
        public DocumentoCheckUpExtra_Model Extra { get; set; }
        public List<tbWeb_DocumentoCheckUpLin_Model> Linhas { get; set; }
    }
}
