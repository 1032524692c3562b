// Stands in for SP.v2.Utils of the SP.v2 library: PackRows packs each row into the form that the
// database stores, and throws for a value that cannot be packed.
using System.Collections.Generic;
using DLib.v2;

namespace SP.v2
{
    public static class Utils
    {
        public static void PackRows(List<DRow> rows)
        {
            foreach (DRow row in rows)
                row.Packed = row.Pack();
        }
    }
}
