namespace Dal
{
    /// <summary>
    /// A connection handed over by another layer (e.g. the Gestoc side) instead of a connection string.
    /// </summary>
    public interface IConnection
    {
        string ConnectionString { get; }
    }
}
