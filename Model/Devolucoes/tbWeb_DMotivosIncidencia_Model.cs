namespace Model.Devolucoes
{
    /// <summary>
    /// Each motive carries its TipoIncidencia as a plain int.
    /// </summary>
    public class tbWeb_DMotivosIncidencia_Model
    {
        public int Id { get; set; }

        public int TipoIncidencia { get; set; }

        public string Descricao { get; set; }
    }
}
