// Stands in for DLib.LogicalView.DataRow of the DLib library: the read-only view of a DRow's values
// that DRow.ToDataRow() returns.
using System.Collections.Generic;

namespace DLib.LogicalView
{
    public class DataRow
    {
        private readonly Dictionary<string, object> m_values;

        internal DataRow(Dictionary<string, object> values)
        {
            m_values = values;
        }

        public object GetValue(string name)
        {
            object value;
            return m_values.TryGetValue(name, out value) ? value : null;
        }
    }
}
