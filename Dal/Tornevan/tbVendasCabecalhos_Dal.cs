/*
 * Reads sales document headers from tbVendas_Cabecalhos: those still flagged as not integrated,
 * and whether a given type and number exists.
 */
using System;
using System.Collections.Generic;
using Model.Tornevan;

namespace Dal.Tornevan
{
    public class tbVendasCabecalhos_Dal
    {
        private readonly string con;

        public tbVendasCabecalhos_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// The headers not yet integrated, oldest first.
        /// </summary>
        public List<tbVendasCabecalhos_Model> DevolveDocumentosIntegrar()
        {
            // Ties on emission date are broken by type and then by number, so the rows come out in
            // a repeatable order.
            return BaseDados.DevolveLista<tbVendasCabecalhos_Model>(con, "SELECT teDocumento_Tipo, inDocumento_Numero, inEntidade, dhData_Emissao, moTotal_Liquido, inEstado " +
                "FROM tbVendas_Cabecalhos WHERE loIntegrado = 0 ORDER BY dhData_Emissao, teDocumento_Tipo, inDocumento_Numero");
        }

        public bool VerificaExite(string tipoDocumento, string documento)
        {
            // The number is cast to text and compared as text, so documento "42" matches number 42
            // but "042" does not.
            return Convert.ToInt32(BaseDados.Escalar(con, "SELECT COUNT(*) FROM tbVendas_Cabecalhos WHERE teDocumento_Tipo = @teDocumento_Tipo AND CAST(inDocumento_Numero AS CHAR) = @documento",
                BaseDados.Parametros(("teDocumento_Tipo", tipoDocumento), ("documento", documento)))) > 0;
        }
    }
}
