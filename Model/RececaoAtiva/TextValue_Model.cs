/*
 * Holds a pair of strings, a display text and a value.
 */
namespace Model.RececaoAtiva
{
    public class TextValue_Model
    {
        public string Text { get; set; }
        public string Value { get; set; }
    }
}
