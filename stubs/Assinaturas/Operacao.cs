// Stands in for the fiscal signing and AT web-service library "Assinaturas" (not served): the members that
// Logic.DllGestoc.Codice_0047501 calls. It has no signing key: Assinar gives a SHA-256 digest of the payload in base 64
// (the payload carries the previous signature, so documents still chain), and the header data is "encrypted" only when
// the keys' folder or file (Global_CaminhoFinancas; a relative path from the application's root) exists.
// Enviar stands in for the tax authority's transport-document service (envioDocumentoTransporte): it reads the SOAP
// envelope that the caller built and refuses a request that lacks the issuer's credentials, a 9-digit issuer tax
// number, the company name, the document number, a movement date, a transport movement type (GR, GT, GA, GC, GD) or
// lines with description and a positive quantity; otherwise it answers with the document's code (ATDocCodeID), made
// from the request: the first 12 hex digits of the SHA-256 of its body. Resposta gives the code or the refusal.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace Assinaturas
{
    public class Operacao
    {
        private static readonly string[] TiposTransporte = { "GR", "GT", "GA", "GC", "GD" };
        private string resposta = "";

        public string Assinar(string dados)
        {
            using (var sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(dados ?? "")));
        }

        public bool Encriptar_Dados_Cabecalho_WS(string caminhoChave, string nif)
        {
            if (string.IsNullOrEmpty(nif) || string.IsNullOrEmpty(caminhoChave)) return false;
            var caminho = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, caminhoChave);
            return File.Exists(caminho) || Directory.Exists(caminho);
        }

        public bool Enviar(string caminhoChave, string xml)
        {
            XDocument envelope;
            try
            {
                envelope = XDocument.Parse(xml ?? "");
            }
            catch (XmlException erro)
            {
                resposta = "Pedido recusado: o envelope não é XML válido. " + erro.Message;
                return false;
            }
            string Valor(XContainer onde, string nome) => onde.Descendants().FirstOrDefault(x => x.Name.LocalName == nome)?.Value.Trim() ?? "";
            var pedido = envelope.Descendants().FirstOrDefault(x => x.Name.LocalName == "envioDocumentoTransporteRequestElem");
            var linhas = pedido?.Elements("Line").ToList() ?? new List<XElement>();
            string falta = pedido == null ? "envioDocumentoTransporteRequestElem"
                : Valor(envelope, "Username") == "" || Valor(envelope, "Password") == "" ? "UsernameToken"
                : !Regex.IsMatch(Valor(pedido, "TaxRegistrationNumber"), "^[0-9]{9}$") ? "TaxRegistrationNumber"
                : Valor(pedido, "CompanyName") == "" ? "CompanyName"
                : Valor(pedido, "DocumentNumber") == "" ? "DocumentNumber"
                : !DateTime.TryParse(Valor(pedido, "MovementDate"), out _) ? "MovementDate"
                : !TiposTransporte.Contains(Valor(pedido, "MovementType")) ? "MovementType"
                : !linhas.Any() || linhas.Any(l => Valor(l, "ProductDescription") == "" || !decimal.TryParse(Valor(l, "Quantity"), out var q) || q <= 0) ? "Line"
                : "";
            if (falta != "")
            {
                resposta = "Pedido recusado: " + falta + " em falta ou inválido.";
                return false;
            }
            using (var sha = SHA256.Create())
                resposta = BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(pedido.ToString(SaveOptions.DisableFormatting)))).Replace("-", "").Substring(0, 12);
            return true;
        }

        public string Resposta()
        {
            return resposta;
        }
    }
}
