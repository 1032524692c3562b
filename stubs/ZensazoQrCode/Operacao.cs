// Stands in for the product's QR-text library "ZensazoQrCode" (not in the repository): CodigoBidimensional reads the
// sales header from the database and gives the fiscal QR text of the document (fields A: issuer tax id, the tax number
// of the issuing branch's company, B: buyer tax id, D: document type, F: date, G: document id, H: unique code, O: total,
// Q: signature characters), empty when the document does not exist.
using System;
using System.Globalization;
using MySql.Data.MySqlClient;

namespace ZensazoQrCode
{
    public class Operacao
    {
        public string CodigoBidimensional(string tipoDocumento, int numeroDocumento, string ligacao)
        {
            using (var con = new MySqlConnection(ligacao))
            {
                con.Open();
                var comando = new MySqlCommand("SELECT c.teContribuinte, c.dhData_Emissao, c.teSerie, c.teCodigo_Unico, c.moTotal_Liquido, c.teAssinatura, e.teContribuinte " +
                    "FROM tbVendas_Cabecalhos c LEFT JOIN tbEmpresas e ON e.byCodigo = c.byFilial WHERE c.teDocumento_Tipo = @tipo AND c.inDocumento_Numero = @numero", con);
                comando.Parameters.AddWithValue("@tipo", tipoDocumento);
                comando.Parameters.AddWithValue("@numero", numeroDocumento);
                using (var leitor = comando.ExecuteReader())
                {
                    if (!leitor.Read()) return "";
                    string Texto(int i) => leitor.IsDBNull(i) ? "" : Convert.ToString(leitor.GetValue(i), CultureInfo.InvariantCulture);
                    var assinatura = Texto(5);
                    var quatro = assinatura.Length >= 31 ? "" + assinatura[0] + assinatura[10] + assinatura[20] + assinatura[30] : assinatura;
                    var data = leitor.IsDBNull(1) ? "" : leitor.GetDateTime(1).ToString("yyyyMMdd");
                    return "A:" + Texto(6) + "*B:" + (Texto(0) == "" ? "999999990" : Texto(0)) + "*D:" + tipoDocumento + "*F:" + data +
                        "*G:" + tipoDocumento + " " + Texto(2) + "/" + numeroDocumento + "*H:" + (Texto(3) == "" ? "0" : Texto(3)) +
                        "*O:" + Convert.ToDecimal(leitor.GetValue(4)).ToString("0.00", CultureInfo.InvariantCulture) + "*Q:" + quatro;
                }
            }
        }
    }
}
