// Stands in for DLib.v2.DRow and DLib.v2.DTable of the DLib library: a row of named values that can
// hash itself and be packed for storage, and a table of packed rows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using DLib.LogicalView;

namespace DLib.v2
{
    public class DRow
    {
        private const string HASH_FIELD = "internal hash";
        private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        /// <summary>The packed form made by SP.v2.Utils.PackRows; any later SetValue drops it.</summary>
        internal byte[] Packed { get; set; }

        public object GetValue(string name)
        {
            object value;
            return m_values.TryGetValue(name, out value) ? value : null;
        }

        public void SetValue(string name, object value)
        {
            m_values[name] = value;
            Packed = null;
        }

        /// <summary>SHA-256 (hex) of every value but the hash itself, by name in ordinal order.</summary>
        public string ComputeHash()
        {
            StringBuilder text = new StringBuilder();
            foreach (var pair in m_values.Where(p => p.Key != HASH_FIELD).OrderBy(p => p.Key, StringComparer.Ordinal))
                text.Append(pair.Key).Append('=').Append(Texto(pair.Value)).Append('\n');
            using (SHA256 sha = SHA256.Create())
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(text.ToString())).Select(b => b.ToString("x2")));
        }

        public DataRow ToDataRow()
        {
            return new DataRow(new Dictionary<string, object>(m_values));
        }

        private static string Texto(object value)
        {
            if (value is byte[] bytes)
                return Convert.ToBase64String(bytes);
            if (value is DateTime date)
                return date.ToString("o", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        internal byte[] Pack()
        {
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter w = new BinaryWriter(ms, Encoding.UTF8))
            {
                w.Write(m_values.Count);
                foreach (var pair in m_values)
                {
                    w.Write(pair.Key);
                    object v = pair.Value;
                    if (v == null) w.Write((byte)0);
                    else if (v is string s) { w.Write((byte)1); w.Write(s); }
                    else if (v is int i) { w.Write((byte)2); w.Write(i); }
                    else if (v is long l) { w.Write((byte)3); w.Write(l); }
                    else if (v is bool b) { w.Write((byte)4); w.Write(b); }
                    else if (v is double d) { w.Write((byte)5); w.Write(d); }
                    else if (v is DateTime t) { w.Write((byte)6); w.Write(t.ToBinary()); }
                    else if (v is byte[] bytes) { w.Write((byte)7); w.Write(bytes.Length); w.Write(bytes); }
                    else throw new NotSupportedException(string.Format("Field '{0}' holds a {1}, which cannot be packed.", pair.Key, v.GetType().Name));
                }
                w.Flush();
                return ms.ToArray();
            }
        }

        internal static DRow Unpack(byte[] packed)
        {
            DRow row = new DRow();
            using (BinaryReader r = new BinaryReader(new MemoryStream(packed), Encoding.UTF8))
            {
                int count = r.ReadInt32();
                for (int n = 0; n < count; n++)
                {
                    string name = r.ReadString();
                    switch (r.ReadByte())
                    {
                        case 0: row.m_values[name] = null; break;
                        case 1: row.m_values[name] = r.ReadString(); break;
                        case 2: row.m_values[name] = r.ReadInt32(); break;
                        case 3: row.m_values[name] = r.ReadInt64(); break;
                        case 4: row.m_values[name] = r.ReadBoolean(); break;
                        case 5: row.m_values[name] = r.ReadDouble(); break;
                        case 6: row.m_values[name] = DateTime.FromBinary(r.ReadInt64()); break;
                        default: row.m_values[name] = r.ReadBytes(r.ReadInt32()); break;
                    }
                }
            }
            row.Packed = packed;
            return row;
        }
    }

    public class DTable
    {
        private readonly List<byte[]> m_rows = new List<byte[]>();

        public DTable(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public long RowCount
        {
            get { lock (m_rows) return m_rows.Count; }
        }

        /// <summary>Rows from..to, both included; a bound past the last row stops at the last row.</summary>
        public List<DRow> GetRows(long from, long to)
        {
            lock (m_rows)
            {
                List<DRow> rows = new List<DRow>();
                for (long i = Math.Max(from, 0); i <= to && i < m_rows.Count; i++)
                    rows.Add(DRow.Unpack(m_rows[(int)i]));
                return rows;
            }
        }

        /// <summary>Stores the packed form of each row; rows not packed by SP.v2.Utils.PackRows are packed here.</summary>
        internal void Insert(List<DRow> rows)
        {
            List<byte[]> packed = rows.Select(r => r.Packed ?? r.Pack()).ToList();
            lock (m_rows)
                m_rows.AddRange(packed);
        }
    }
}
