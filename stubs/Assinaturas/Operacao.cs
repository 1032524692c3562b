// Stands in for the fiscal signing and AT web-service library "Assinaturas" (not served): the members that
// Logic.DllGestoc.Codice_0047501 calls. It has no signing key and no access to the tax authority's service: Assinar
// gives a SHA-256 digest of the payload in base 64 (the payload carries the previous signature, so documents still
// chain), the header data is "encrypted" only when the key file exists, and Enviar reaches no service.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Assinaturas
{
    public class Operacao
    {
        private string resposta = "";

        public string Assinar(string dados)
        {
            using (var sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(dados ?? "")));
        }

        public bool Encriptar_Dados_Cabecalho_WS(string caminhoChave, string nif)
        {
            return !string.IsNullOrEmpty(nif) && File.Exists(caminhoChave);
        }

        public bool Enviar(string caminhoChave, string xml)
        {
            resposta = "Serviço de documentos de transporte da AT indisponível.";
            return false;
        }

        public string Resposta()
        {
            return resposta;
        }
    }
}
