/*
 * Extension methods that turn loosely formatted strings into numbers, booleans, dates and two-part
 * codes, and that check dates against the current clock and a reference date. The parsing helpers
 * never throw on unparsable text; they fall back to zero, false, empty strings or a default date.
 * ToDecimal uses Auxiliar_Logic.SeparadorDecimal so either decimal mark is accepted. The error
 * helpers flatten Erros_Model lists or numeric codes into display text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using Model;

namespace Logic
{
    public static class Extensions
    {
        /// <summary>
        /// Replaces the separator the current culture does not use as its decimal mark with the one
        /// it does, then parses. Under a comma culture, "12.5" becomes "12,5" and yields 12.5.
        /// Empty, null or unparsable input returns 0.
        /// </summary>
        public static decimal ToDecimal(this string source)
        {
            if (!string.IsNullOrEmpty(source))
            {
                var separadorDecimal = "";
                var separadorDigitos = "";

                new Auxiliar_Logic().SeparadorDecimal(out separadorDecimal, out separadorDigitos);

                source = source.Replace(separadorDecimal, separadorDigitos);
            }

            decimal retorno = 0;
            decimal.TryParse(source, out retorno);
            return retorno;
        }
        /// <summary>
        /// Always returns two elements. "AAAA-BBB" gives ["AAAA", "BBB"]. Text with no dash, or
        /// with more than one dash, keeps only the first segment and sets the second to "". Null or
        /// empty input gives two empty strings.
        /// </summary>
        public static string[] ToCodigoPostal(this string source)
        {
            string[] output = new string[2];

            if (!string.IsNullOrEmpty(source))
            {
                string[] tempCodigoPostal = source.Split('-');
                if (tempCodigoPostal.Length == 2)
                {
                    output[0] = tempCodigoPostal[0];
                    output[1] = tempCodigoPostal[1];
                }
                else
                {
                    output[0] = tempCodigoPostal[0];
                    output[1] = "";
                }
            }
            else
            {
                output[0] = "";
                output[1] = "";
            }

            return output;
        }
        /// <summary>
        /// TryParse sets 0 on any failure, including null, non-numeric text and values outside the
        /// int range.
        /// </summary>
        public static int ToInt(this string source)
        {
            int retorno = 0;
            int.TryParse(source, out retorno);
            return retorno;
        }
        public static long ToLong(this string source)
        {
            long retorno = 0;
            long.TryParse(source, out retorno);
            return retorno;
        }
        /// <summary>
        /// Values outside the short range also give 0; for example, "40000" exceeds short.MaxValue
        /// of 32767.
        /// </summary>
        public static short ToShort(this string source)
        {
            short retorno = 0;
            short.TryParse(source, out retorno);
            return retorno;
        }
        /// <summary>
        /// "N" and "NO" give false and "YES" gives true, ignoring case. Anything else goes to
        /// bool.TryParse, which accepts only true or false in any case and otherwise leaves false.
        /// </summary>
        public static bool ToBool(this string source)
        {
            if (!string.IsNullOrEmpty(source))
            {
                if (source.ToUpper() == "N") //S - bool nao funciona "S"
                    return false;

                if (source.ToUpper() == "NO") //S - bool nao funciona "S"
                    return false;

                if (source.ToUpper() == "YES") //S - bool nao funciona "S"
                    return true;
            }
            bool retorno = false;
            bool.TryParse(source, out retorno);
            return retorno;
        }
        public static DateTime ToDateTime(this string data, string hora)
        {
            // On failure, TryParse resets the out value to DateTime.MinValue, so unparsable text
            // returns MinValue rather than the 1900 value set first. Parsing follows the current
            // culture.
            DateTime retorno = DateTime.Parse("1900-01-01");
            DateTime.TryParse(data + " " + hora, out retorno);
            return retorno;
        }
        public static DateTime ToDateTime(this string data)
        {
            DateTime retorno = DateTime.Parse("1900-01-01");

            DateTime.TryParse(data, out retorno);
            return retorno;
        }
        /// <summary>
        /// Null, dates before 1900-01-01 and dates later than now all collapse to 1900-01-01. Any
        /// other value is returned unchanged.
        /// </summary>
        public static DateTime ToDateTime(this DateTime? data)
        {
            DateTime minimo = DateTime.Parse("1900-01-01");
            if (!(data.HasValue && data >= minimo && data <= DateTime.Now))
                return minimo;
            else
                return (DateTime)data;
        }
        /// <summary>
        /// Strips CRLF pairs and spaces, then reads the "Extension" value for the MIME type from
        /// the Windows registry under HKEY_CLASSES_ROOT. The extension is appended only when the
        /// name does not already contain it anywhere, ignoring case. An unknown type yields an
        /// empty extension, which every string contains, so the name comes back unchanged.
        /// </summary>
        public static string NomeFicheiroComExtensao(this string nomeFicheiroSemExtensao, string mimeType)
        {
            nomeFicheiroSemExtensao = nomeFicheiroSemExtensao.Replace("\r\n", "");
            nomeFicheiroSemExtensao = nomeFicheiroSemExtensao.Replace(" ", "");

            string extensao;
            RegistryKey regKey = Registry.ClassesRoot.OpenSubKey("MIME\\Database\\Content Type\\" + mimeType, false);
            object value = (regKey != null) ? (regKey.GetValue("Extension", null)) : (null);
            extensao = (value != null) ? (value.ToString()) : (string.Empty);

            if (nomeFicheiroSemExtensao.ToUpper().Contains(extensao.ToUpper()))
                return nomeFicheiroSemExtensao;
            else
                return (nomeFicheiroSemExtensao + extensao);
        }
        /// <summary>
        /// True only for dates later than exactly 100 years before now and not later than now.
        /// </summary>
        public static bool ValidaDataMatricula(this DateTime data)
        {
            var dataRetroactiva = DateTime.Now.AddYears(-100);

            if (data > DateTime.Now || data <= dataRetroactiva)
                return false;
            else
                return true;
        }
        /// <summary>
        /// The upper bound is the first day of the month after dataMatricula's month, in the
        /// current year, moved one year later when that month is already past. With dataMatricula
        /// in March and now in June, the bound is the first of April next year. With both in June,
        /// it is the first of July this year. Valid dates run from dataMatricula to that bound,
        /// inclusive.
        /// </summary>
        public static bool ValidaDataIpo(this DateTime data, DateTime dataMatricula, out DateTime dataMaximaIpo)
        {
            var agora = DateTime.Now;
            var diaStr = agora.Year.ToString() + dataMatricula.ToString("-MM-01");

            dataMaximaIpo = DateTime.Parse(diaStr).AddMonths(1);
            if (dataMatricula.Month < agora.Month)
                dataMaximaIpo = dataMaximaIpo.AddYears(1);

            if (data > dataMaximaIpo || data < dataMatricula)
                return false;
            else
                return true;
        }
        /// <summary>
        /// Accepts dates from one year before dataMatricula up to dataMatricula, both inclusive.
        /// </summary>
        public static bool ValidaDataImportacao(this DateTime data, DateTime dataMatricula)
        {
            var dataMinimaRetroativa = dataMatricula.AddYears(-1);

            if (data > dataMatricula || data < dataMinimaRetroativa)
                return false;
            else
                return true;
        }
        /// <summary>
        /// Each error adds " Campo - Mensagem", so a non-empty result starts with a space. A null
        /// or empty list gives "".
        /// </summary>
        public static string DevolveStringErros(this List<Erros_Model> listaErros)
        {
            string retorno = "";
            if (listaErros != null && listaErros.Any())
            {
                foreach (var errors in listaErros)
                {
                    retorno = retorno + " " + errors.Campo + " - " + errors.Mensagem;
                }

            }

            return retorno;
        }
        /// <summary>
        /// Codes 0 and 2 map to the same success text. Any code outside 0 to 4 gives the generic
        /// unexpected-error text.
        /// </summary>
        public static string DevolveMensagemErro(this int idErro)
        {
            switch (idErro)
            {
                case 0:
                    return "Operação efetuada com sucesso";
                case 1:
                    return "Campos obrigatorios nao estão correctamente preenchidos";
                case 2:
                    return "Operação efetuada com sucesso";
                case 3:
                    return "Um dos campos nao esta preenchido com numero de caracteres suficiente";
                case 4:
                    return "Registo inexistente";
                default:
                    return "Erro inesperado";
            }
        }

    }
}
