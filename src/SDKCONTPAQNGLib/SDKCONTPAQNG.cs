/*
 * Declares five enums whose members all have explicit integer values, so code casting to or from
 * int relies on those numbers rather than on declaration order. Only ETIPOASOCCFDI defines a zero
 * member, so the default value of each of the other four matches no named member.
 */
namespace SDKCONTPAQNGLib
{
    public enum ETIPOIMPORTEMOVPOLIZA
    {
        MOVPOLIZA_CARGO = 1,
        MOVPOLIZA_ABONO = 2,
    }

    public enum ETIPOPOLIZA
    {
        TIPO_INGRESOS = 1,
        TIPO_EGRESOS = 2,
        TIPO_DIARIO = 3,
        TIPO_ORDEN = 4,
        TIPO_ESTADISTICAS = 5,
    }

    public enum ECLASEPOLIZA
    {
        CLASE_AFECTAR = 1,
        CLASE_SINAFECTAR = 2,
    }

    public enum ETIPOASOCCFDI
    {
        /// <summary>
        /// default(ETIPOASOCCFDI) is 0, which is TIPOASOC_POLIZA, not this -1 member.
        /// </summary>
        TIPOASOC_DESCONOCIDO = -1,
        TIPOASOC_POLIZA = 0,
        TIPOASOC_MOVTOPOLIZA = 1,
        TIPOASOC_CHEQUE = 2,
        TIPOASOC_EGRESO = 3,
        TIPOASOC_INGRESO = 4,
        TIPOASOC_INGRESO_NO_DEPOSITADO = 5,
        TIPOASOC_DEPOSITO = 6,
        TIPOASOC_DOCUMENTO_GASTO = 7,
    }

    public enum ESISTORIGEN
    {
        ORIG_CONTPAQWIN = 1,
        /// <summary>
        /// ESISTORIGEN values are sparse (1, 5 to 8, 11, 15 to 17, 201), so a member's value cannot
        /// be derived from its position.
        /// </summary>
        ORIG_CHEQPAQWIN = 5,
        ORIG_NOMIPAQWIN = 6,
        ORIG_ADMINPAQWIN = 7,
        ORIG_EXION = 8,
        ORIG_CONTPAQNG = 11,
        ORIG_CHEQPAQNG = 15,
        ORIG_NOMIPAQNG = 16,
        ORIG_ADMINPAQNG = 17,
        ORIG_CONTPAQ_i_BANCOS = 201,
    }
}
