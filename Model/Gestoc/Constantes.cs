namespace Model.Gestoc
{
    public static class Constantes
    {
        /// <summary>
        /// The business process of a document type (tbCCCliDocumentos.byProcesso).
        /// </summary>
        public enum PROCESSO
        {
            CLIENTE_ENCOMENDAS = 1,
            CLIENTE_FATURAS = 2
        }
    }
}
