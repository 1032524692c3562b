/*
 * Background and border colour strings for a chart.
 */
namespace Model.AnaliseGrafica
{
    public class CoresGraficos_Model
    {
        public string Backgroung { get; set; }

        public string Border { get; set; }
    }
}
