namespace Logic.Models.Finance
{
    /// <summary>
    /// Business units (UTIL_UnidadNegocio ids) whose invoice apportionment is read under another
    /// unit. The members are those the code names; their ids are not known here.
    /// </summary>
    public enum Contract_Type
    {
        RENLABEX_H,
        RENLABEX_FRUIT,
        RENLABEX_U,
        RENLABEX_RENLABEX,
        RENLABEX_FOLIAR
    }
}
