// Stands in for LiveCharts (WPF charting library, not served for net48): only the type that
// Logic.Models.Company names for its chart property.
using System.Collections.ObjectModel;

namespace LiveCharts
{
    public class SeriesCollection : Collection<object>
    {
    }
}
