/*
 * Holds a code and a text as an int id and a string value, with lower-case names.
 */
namespace Model.Zensazo
{
    public class tbArtigos_Classificacoes_ModelAutoComplete
    {
        public int id { get; set; }

        public string value { get; set; }
    }
}
