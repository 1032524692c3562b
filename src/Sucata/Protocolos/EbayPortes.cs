/*
 * Holds rows that pair a two-letter code with a weight and a decimal amount, and builds a fixed
 * table of them in code. DevolveRegistos alone supplies the table: it creates a fresh list on each
 * call and reads no instance state, so any instance, even an empty one, can produce it. Each of
 * the six codes gets eleven rows with the same Peso steps from 2 to 300, and within a code Valor
 * never falls as Peso rises.
 */
namespace Logic.Sucata.Protocolos
{
    #region Using directives

    using System.Collections.Generic;

    #endregion


    public class EbayPortes
    {
        /// <summary>
        /// The table uses only the uppercase codes DE, ES, FR, IT, PT and UE, so an exact string
        /// comparison against it must use the same case.
        /// </summary>
        public string CodigoPais { get; set; }
        public decimal Peso { get; set; }
        public decimal Valor { get; set; }



        /// <summary>
        /// Leaves CodigoPais null and Peso and Valor at zero, which is enough for calling
        /// DevolveRegistos.
        /// </summary>
        public EbayPortes()
        { }

        /// <summary>
        /// Stores the values as given, with no checks on sign or duplicates.
        /// </summary>
        public EbayPortes(string codigo, decimal peso, decimal valor)
        {
            CodigoPais = codigo;
            Peso = peso;
            Valor = valor;
        }


        /// <summary>
        /// Returns 66 rows, six codes times eleven weights, and rebuilds the list on every call. A
        /// caller can therefore sort or edit the result without changing what later calls return.
        /// </summary>
        public List<EbayPortes> DevolveRegistos()
        {
            List<EbayPortes> lstEbayPortes = new List<EbayPortes>();

            // The M suffix makes 17.5 a decimal literal. Without it the value is a double, which
            // has no implicit conversion to decimal, so the line would not compile. Whole numbers
            // need no suffix because int converts implicitly.
            lstEbayPortes.Add(new EbayPortes("DE", 2, 17.5M));
            lstEbayPortes.Add(new EbayPortes("DE", 5, 25));
            lstEbayPortes.Add(new EbayPortes("DE", 10, 32));
            lstEbayPortes.Add(new EbayPortes("DE", 20, 44));
            lstEbayPortes.Add(new EbayPortes("DE", 30, 53));
            lstEbayPortes.Add(new EbayPortes("DE", 40, 75));
            lstEbayPortes.Add(new EbayPortes("DE", 50, 120));
            lstEbayPortes.Add(new EbayPortes("DE", 75, 180));
            lstEbayPortes.Add(new EbayPortes("DE", 150, 220));
            lstEbayPortes.Add(new EbayPortes("DE", 200, 240));
            lstEbayPortes.Add(new EbayPortes("DE", 300, 400));
            // ES uses 15 for each of weights 2, 5 and 10. DE, FR and IT carry identical amounts to
            // each other.
            lstEbayPortes.Add(new EbayPortes("ES", 2, 15));
            lstEbayPortes.Add(new EbayPortes("ES", 5, 15));
            lstEbayPortes.Add(new EbayPortes("ES", 10, 15));
            lstEbayPortes.Add(new EbayPortes("ES", 20, 20));
            lstEbayPortes.Add(new EbayPortes("ES", 30, 30));
            lstEbayPortes.Add(new EbayPortes("ES", 40, 35));
            lstEbayPortes.Add(new EbayPortes("ES", 50, 40));
            lstEbayPortes.Add(new EbayPortes("ES", 75, 50));
            lstEbayPortes.Add(new EbayPortes("ES", 150, 60));
            lstEbayPortes.Add(new EbayPortes("ES", 200, 70));
            lstEbayPortes.Add(new EbayPortes("ES", 300, 120));
            lstEbayPortes.Add(new EbayPortes("FR", 2, 17.5M));
            lstEbayPortes.Add(new EbayPortes("FR", 5, 25));
            lstEbayPortes.Add(new EbayPortes("FR", 10, 32));
            lstEbayPortes.Add(new EbayPortes("FR", 20, 44));
            lstEbayPortes.Add(new EbayPortes("FR", 30, 53));
            lstEbayPortes.Add(new EbayPortes("FR", 40, 75));
            lstEbayPortes.Add(new EbayPortes("FR", 50, 120));
            lstEbayPortes.Add(new EbayPortes("FR", 75, 180));
            lstEbayPortes.Add(new EbayPortes("FR", 150, 220));
            lstEbayPortes.Add(new EbayPortes("FR", 200, 240));
            lstEbayPortes.Add(new EbayPortes("FR", 300, 400));
            lstEbayPortes.Add(new EbayPortes("IT", 2, 17.5M));
            lstEbayPortes.Add(new EbayPortes("IT", 5, 25));
            lstEbayPortes.Add(new EbayPortes("IT", 10, 32));
            lstEbayPortes.Add(new EbayPortes("IT", 20, 44));
            lstEbayPortes.Add(new EbayPortes("IT", 30, 53));
            lstEbayPortes.Add(new EbayPortes("IT", 40, 75));
            lstEbayPortes.Add(new EbayPortes("IT", 50, 120));
            lstEbayPortes.Add(new EbayPortes("IT", 75, 180));
            lstEbayPortes.Add(new EbayPortes("IT", 150, 220));
            lstEbayPortes.Add(new EbayPortes("IT", 200, 240));
            lstEbayPortes.Add(new EbayPortes("IT", 300, 400));
            // PT has the lowest amount at every weight, for example 80 at weight 300 against 120
            // for ES.
            lstEbayPortes.Add(new EbayPortes("PT", 2, 10));
            lstEbayPortes.Add(new EbayPortes("PT", 5, 10));
            lstEbayPortes.Add(new EbayPortes("PT", 10, 10));
            lstEbayPortes.Add(new EbayPortes("PT", 20, 15));
            lstEbayPortes.Add(new EbayPortes("PT", 30, 20));
            lstEbayPortes.Add(new EbayPortes("PT", 40, 20));
            lstEbayPortes.Add(new EbayPortes("PT", 50, 25));
            lstEbayPortes.Add(new EbayPortes("PT", 75, 35));
            lstEbayPortes.Add(new EbayPortes("PT", 150, 40));
            lstEbayPortes.Add(new EbayPortes("PT", 200, 50));
            lstEbayPortes.Add(new EbayPortes("PT", 300, 80));
            // UE has the highest amount at every weight, ending at 450 for weight 300 against 400
            // for DE, FR and IT.
            lstEbayPortes.Add(new EbayPortes("UE", 2, 25));
            lstEbayPortes.Add(new EbayPortes("UE", 5, 43));
            lstEbayPortes.Add(new EbayPortes("UE", 10, 53));
            lstEbayPortes.Add(new EbayPortes("UE", 20, 64));
            lstEbayPortes.Add(new EbayPortes("UE", 30, 75));
            lstEbayPortes.Add(new EbayPortes("UE", 40, 95));
            lstEbayPortes.Add(new EbayPortes("UE", 50, 140));
            lstEbayPortes.Add(new EbayPortes("UE", 75, 190));
            lstEbayPortes.Add(new EbayPortes("UE", 150, 240));
            lstEbayPortes.Add(new EbayPortes("UE", 200, 260));
            lstEbayPortes.Add(new EbayPortes("UE", 300, 450));
            return lstEbayPortes;
        }
    }
}
