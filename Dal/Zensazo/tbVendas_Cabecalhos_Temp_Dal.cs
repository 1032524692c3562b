using System;
using System.Collections.Generic;
using System.Linq;
using Model.Zensazo;

namespace Dal.Zensazo
{
    public class tbVendas_Cabecalhos_Temp_Dal
    {
        private readonly string con;

        private static readonly string[] Colunas = typeof(tbVendas_Cabecalhos_Temp_Model).GetProperties().Select(p => p.Name).ToArray();

        public tbVendas_Cabecalhos_Temp_Dal(string con)
        {
            this.con = con;
        }

        /// <summary>
        /// Empty texts, zeros, a null flag and DateTime.MinValue filter nothing; a date filters by day.
        /// </summary>
        public List<tbVendas_Cabecalhos_Temp_Model> DevolveRegistos(string teTipoDocumento, int inDocumentoNumero, short byOperador, short byFilial,
            bool? loAlterado, string teAssinatura, int inMesa, DateTime data, string ficheiroSql)
        {
            return BaseDados.DevolveLista<tbVendas_Cabecalhos_Temp_Model>(con, BaseDados.LeSql(ficheiroSql),
                BaseDados.Parametros(("teDocumento_Tipo", teTipoDocumento ?? ""), ("inDocumento_Numero", inDocumentoNumero), ("byOperador", byOperador),
                    ("byFilial", byFilial), ("loAlterado", loAlterado), ("teAssinatura", teAssinatura ?? ""), ("inMesa", inMesa),
                    ("dhData", data == DateTime.MinValue ? (object)null : data.Date)));
        }

        /// <summary>
        /// A number of 0 takes the next free number of the document type. Gives the number; 0 with the message when refused.
        /// With executaProcedureNULL an empty signature is written as ''.
        /// </summary>
        public int AdicionaRegisto(tbVendas_Cabecalhos_Temp_Model modelo, bool executaProcedureNULL, ref string saiMensagem)
        {
            if (executaProcedureNULL)
                modelo.teAssinatura = modelo.teAssinatura ?? "";
            if (modelo.inDocumento_Numero == 0)
                modelo.inDocumento_Numero = Convert.ToInt32(BaseDados.Escalar(con, "SELECT COALESCE(MAX(inDocumento_Numero), 0) + 1 FROM tbVendas_Cabecalhos_Temp WHERE teDocumento_Tipo = @t",
                    BaseDados.Parametros(("t", modelo.teDocumento_Tipo))));
            if (!BaseDados.Escreve(con, "INSERT INTO tbVendas_Cabecalhos_Temp (" + string.Join(", ", Colunas) + ") VALUES (@" + string.Join(", @", Colunas) + ")",
                BaseDados.Parametros(modelo), out saiMensagem))
                return 0;
            return modelo.inDocumento_Numero;
        }

        /// <summary>
        /// Saves the header found by operator, branch and number, under the model's document type (which may be new).
        /// </summary>
        public bool AlteraRegisto(tbVendas_Cabecalhos_Temp_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "UPDATE tbVendas_Cabecalhos_Temp SET " + string.Join(", ", Colunas.Where(c => c != "inDocumento_Numero" && c != "byOperador" && c != "byFilial").Select(c => c + " = @" + c)) +
                " WHERE inDocumento_Numero = @inDocumento_Numero AND byOperador = @byOperador AND byFilial = @byFilial",
                BaseDados.Parametros(modelo), out saiMensagem, "Documento inexistente: " + modelo.inDocumento_Numero);
        }

        public bool ApagaRegisto(tbVendas_Cabecalhos_Temp_Model modelo, out string saiMensagem)
        {
            return BaseDados.Escreve(con, "DELETE FROM tbVendas_Cabecalhos_Temp WHERE teDocumento_Tipo = @teDocumento_Tipo AND inDocumento_Numero = @inDocumento_Numero",
                BaseDados.Parametros(modelo), out saiMensagem, "Documento inexistente: " + modelo.teDocumento_Tipo + " " + modelo.inDocumento_Numero);
        }
    }
}
