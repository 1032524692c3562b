// Stands in for the "ifmb" library (Multibanco payment references, not served): the one call that
// EntidadeReferenciaLogic makes. Builds the reference from the entity, sub-entity, order id and amount
// with the published Multibanco check-digit rule (weights over entity+sub-entity+order+cents, mod 97).
using System;
using System.Globalization;

namespace ifmb
{
    public static class Ifmb
    {
        private static readonly int[] Pesos = { 3, 30, 9, 90, 27, 76, 81, 34, 49, 5, 50, 15, 53, 45, 62, 38, 89, 17, 73, 51 };

        /// <summary>
        /// The 9-digit reference "xxx xxx xxx": sub-entity and the order id's last digits (7 together), then 2 check digits.
        /// The amount uses a comma as decimal separator, e.g. "12,50". Throws on a 5-digit entity missing, an empty or
        /// over-long sub-entity, or an amount outside 1 to 999999.99.
        /// </summary>
        public static string GetPaymentRef(string entidade, string subEntidade, int idEncomenda, string valor)
        {
            if (entidade == null || entidade.Length != 5 || !int.TryParse(entidade, out _))
                throw new ArgumentException("A entidade tem de ter 5 algarismos.", nameof(entidade));
            if (string.IsNullOrEmpty(subEntidade) || subEntidade.Length > 3 || !int.TryParse(subEntidade, out _))
                throw new ArgumentException("A subentidade tem de ter 1 a 3 algarismos.", nameof(subEntidade));
            decimal montante = decimal.Parse(valor.Replace(',', '.'), CultureInfo.InvariantCulture);
            if (montante < 1 || montante >= 1000000)
                throw new ArgumentOutOfRangeException(nameof(valor), "O valor tem de estar entre 1 e 999999,99.");

            string encomenda = idEncomenda.ToString("D7");
            string sete = subEntidade + encomenda.Substring(encomenda.Length - (7 - subEntidade.Length));
            string controlo = entidade + sete + ((long)Math.Round(montante * 100)).ToString("D8");
            int soma = 0;
            for (int i = 0; i < 20; i++)
                soma += (controlo[19 - i] - '0') * Pesos[i];
            string digitos = (98 - soma % 97).ToString("D2");
            string referencia = sete + digitos;
            return referencia.Substring(0, 3) + " " + referencia.Substring(3, 3) + " " + referencia.Substring(6, 3);
        }
    }
}
