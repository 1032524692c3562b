using Logic.Helpers;
using Logic.Models.Util;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net.Http;

namespace Logic.Managers.Util
{
    public class UTIL_ThirdPartyApiManager
    {
        private const string ApiUrl = "https://openexchangerates.org/api/latest.json";
        private const string ApiKey = "YOUR_OPENEXCHANGERATES_APP_ID";

        /// <summary>
        /// Returns the MXN rate from the latest-rates endpoint, meaning pesos per unit of the API's
        /// base currency. Unlike the database managers, nothing is caught here. HTTP failures, bad
        /// JSON or a missing "MXN" key (KeyNotFoundException) reach the caller.
        /// </summary>
        public async Task<double> GetExchangeRateAsync()
        {
            using (HttpClient client = new HttpClient())
            {
                // Armar la URL con tu App ID
                string url = $"{System.Configuration.ConfigurationManager.AppSettings["OpenExchangeRatesUrl"] ?? ApiUrl}?app_id={ApiKey}";

                // Hacer la petición GET
                string response = await client.GetStringAsync(url);

                // Deserializar la respuesta JSON
                var exchangeData = JsonConvert.DeserializeObject<ExchangeRateResponse>(response);

                // Obtener el valor para MXN (México)
                return exchangeData.Rates["MXN"];
            }
        }

        // Clase para deserializar la respuesta JSON de la API
        public class ExchangeRateResponse
        {
            /// <summary>
            /// Newtonsoft matches property names case-insensitively by default, so the JSON "rates"
            /// object fills this.
            /// </summary>
            public Dictionary<string, double> Rates { get; set; }

        }
    }
}
