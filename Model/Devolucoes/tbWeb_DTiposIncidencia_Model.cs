namespace Model.Devolucoes
{
    /// <summary>
    /// Id with its Descricao text.
    /// </summary>
    public class tbWeb_DTiposIncidencia_Model
    {
        public int Id { get; set; }

        public string Descricao { get; set; }
    }
}
