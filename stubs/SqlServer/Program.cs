// Stands in for Microsoft SQL Server, which the managers of src/Managers (through src/Helpers/DatabaseHelper.cs
// and DatabaseHelper_v2.cs) reach with System.Data.SqlClient, and which can't be had here. It listens on
// 127.0.0.1:1433 (or the port given as the first argument), speaks TDS 7.4 to the unchanged SqlClient and hands
// each request on to MariaDB, in the MariaDB database named like the connection string's Database in lower case,
// logged in with the connection string's user and password. It covers what the managers use: login, text
// batches, sp_executesql with parameters, stored-procedure calls with named parameters (matched by name onto
// the MariaDB procedure's parameters; NULL for the missing and DEFAULT ones), table-valued parameters (handed
// to the procedure as a JSON array of rows, the columns by position), result sets, row counts, and errors as
// SqlException. Tsql.cs turns the few T-SQL forms of the managers' statements into MariaDB's.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Threading;
using MySql.Data.MySqlClient;

namespace SqlServer {
    static class Program {
        static void Main(string[] args) {
            int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine($"SQL Server stand-in on 127.0.0.1:{port}, handing on to MariaDB");
            while (true) {
                var client = listener.AcceptTcpClient();
                new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>A parameter of an RPC request: TVP values arrive as a list of rows.</summary>
    class Param {
        public string Name;
        public byte Status;
        public object Value;
    }

    /// <summary>One client connection, with its own MariaDB connection.</summary>
    class Session {
        static readonly byte[] PreloginReply = {
            0x00, 0x00, 0x1a, 0x00, 0x06, 0x01, 0x00, 0x20, 0x00, 0x01, 0x02, 0x00, 0x21, 0x00, 0x01,
            0x03, 0x00, 0x22, 0x00, 0x00, 0x04, 0x00, 0x22, 0x00, 0x01, 0xff,
            0x10, 0x00, 0x10, 0x00, 0x00, 0x00, 0x02, 0x00, 0x00 };
        readonly TcpClient client;
        readonly NetworkStream net;
        MySqlConnection db;

        public Session(TcpClient client) { this.client = client; net = client.GetStream(); }

        public void Run() {
            try {
                while (true) {
                    var (type, msg) = ReadMessage();
                    if (msg == null) break;
                    var reply = new Reply();
                    try {
                        switch (type) {
                            case 0x12: Reply.SendRaw(net, PreloginReply); continue;
                            case 0x10: if (!Login(msg, reply)) { reply.Send(net); return; } break;
                            case 0x01: Batch(Encoding.Unicode.GetString(msg, Headers(msg), msg.Length - Headers(msg)), null, reply); break;
                            case 0x03: Rpc(new TdsReader(msg, Headers(msg)), reply); break;
                            case 0x06: reply.Done(0x20, 0, 0); break;
                            default: throw new NotSupportedException($"TDS request 0x{type:x2}");
                        }
                    } catch (Exception e) when (!(e is IOException) && db != null) {
                        Console.WriteLine(e);
                        reply = new Reply();
                        reply.Error(50000, 16, "SQL Server stand-in: " + e.Message);
                        reply.Done(0x02, 0, 0);
                    }
                    reply.Send(net);
                }
            } catch (IOException) {
            } catch (Exception e) {
                Console.WriteLine(e);
            } finally {
                db?.Dispose();
                client.Close();
            }
        }

        (byte, byte[]) ReadMessage() {
            var body = new MemoryStream();
            var head = new byte[8];
            while (true) {
                if (!ReadFull(head)) return (0, null);
                // Reset connection (a request's first packet on a reused pooled connection): as SQL Server, roll back
                // what an earlier user left open and start the session afresh.
                if ((head[1] & 0x08) != 0 && db != null) { new MySqlCommand("ROLLBACK", db).ExecuteNonQuery(); db.Close(); db.Open(); }
                var part = new byte[(head[2] << 8 | head[3]) - 8];
                if (!ReadFull(part)) return (0, null);
                body.Write(part, 0, part.Length);
                if ((head[1] & 0x01) != 0) return (head[0], body.ToArray());   // end of message
            }
        }

        bool ReadFull(byte[] buf) {
            for (int n = 0, r; n < buf.Length; n += r)
                if ((r = net.Read(buf, n, buf.Length - n)) == 0) return false;
            return true;
        }

        /// <summary>Length of the ALL_HEADERS block that starts SQL batches and RPCs.</summary>
        static int Headers(byte[] m) => BitConverter.ToInt32(m, 0);

        bool Login(byte[] m, Reply reply) {
            string Field(int at, Func<byte, byte> f = null) {
                int off = BitConverter.ToUInt16(m, at), len = BitConverter.ToUInt16(m, at + 2) * 2;
                return Encoding.Unicode.GetString(m.Skip(off).Take(len).Select(f ?? (b => b)).ToArray());
            }
            string user = Field(40), database = Field(68);
            string password = Field(44, b => { b ^= 0xa5; return (byte)(b << 4 | b >> 4); });
            var cs = new MySqlConnectionStringBuilder {
                Server = "localhost", Database = database.ToLowerInvariant(), UserID = user, Password = password,
                SslMode = MySqlSslMode.Disabled, CharacterSet = "utf8mb4", Pooling = false, ConvertZeroDateTime = true };
            try {
                db = new MySqlConnection(cs.ConnectionString);
                db.Open();
            } catch (MySqlException e) {
                reply.Error(18456, 14, $"Login failed for user '{user}'. {e.Message}");
                reply.Done(0x02, 0, 0);
                return false;
            }
            reply.EnvChange(1, database, "master");
            reply.Collation();
            reply.EnvChange(4, "8000", "8000");
            reply.LoginAck();
            reply.Done(0, 0, 0);
            return true;
        }

        void Rpc(TdsReader p, Reply reply) {
            int nameLength = p.U16();
            string proc = nameLength == 0xffff ? (p.U16() == 10 ? "sp_executesql" : "?") : p.Text(nameLength * 2, Encoding.Unicode);
            p.U16();   // option flags
            var pars = new List<Param>();
            while (p.More) pars.Add(new Param { Name = p.BVarChar(), Status = p.U8(), Value = p.Value(p.Type()) });
            if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                Batch((string)pars[0].Value, pars.Skip(2), reply);
            else
                Call(proc, pars, reply);
        }

        /// <summary>A text batch, with the parameters of sp_executesql if any.</summary>
        void Batch(string sql, IEnumerable<Param> pars, Reply reply) {
            var cmd = new MySqlCommand(Tsql.ToMariaDb(sql), db);
            foreach (var p in pars ?? Enumerable.Empty<Param>())
                cmd.Parameters.AddWithValue(p.Name, p.Status == 0x02 ? DBNull.Value : p.Value ?? DBNull.Value);
            Execute(cmd, null, reply);
        }

        /// <summary>
        /// A stored procedure: MariaDB's are positional and have no defaults, so the named parameters go in the
        /// places of information_schema.PARAMETERS, matched without regard to case; the others get NULL.
        /// </summary>
        void Call(string proc, List<Param> pars, Reply reply) {
            string name = proc.Trim().Replace("[", "").Replace("]", "");
            name = name.Substring(name.LastIndexOf('.') + 1);
            var formal = new List<string>();
            string routine = null;
            using (var q = new MySqlCommand(
                "SELECT r.ROUTINE_NAME, p.PARAMETER_NAME FROM information_schema.ROUTINES r " +
                "LEFT JOIN information_schema.PARAMETERS p ON p.SPECIFIC_SCHEMA = r.ROUTINE_SCHEMA AND p.SPECIFIC_NAME = r.ROUTINE_NAME " +
                "AND p.ROUTINE_TYPE = 'PROCEDURE' WHERE r.ROUTINE_SCHEMA = DATABASE() AND r.ROUTINE_NAME = @name " +
                "AND r.ROUTINE_TYPE = 'PROCEDURE' ORDER BY p.ORDINAL_POSITION", db)) {
                q.Parameters.AddWithValue("@name", name);
                using (var rd = q.ExecuteReader())
                    while (rd.Read()) {
                        routine = rd.GetString(0);
                        if (!rd.IsDBNull(1)) formal.Add(rd.GetString(1));
                    }
            }
            if (routine == null) {
                reply.Error(2812, 16, $"Could not find stored procedure '{proc}'.", proc);
                reply.Done(0x02, 0, 0);
                return;
            }
            var values = new object[formal.Count];
            foreach (var p in pars) {
                int i = formal.FindIndex(f => f.Equals(p.Name.TrimStart('@'), StringComparison.OrdinalIgnoreCase));
                if (i < 0) {
                    reply.Error(8145, 16, $"{p.Name} is not a parameter for procedure {routine}.", routine);
                    reply.Done(0x02, 0, 0);
                    return;
                }
                values[i] = p.Status == 0x02 ? null : p.Value is List<object[]> rows ? Json.Rows(rows) : p.Value;
            }
            var cmd = new MySqlCommand($"CALL `{routine}`({string.Join(", ", values.Select((v, i) => "@p" + i))})", db);
            for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            Execute(cmd, routine, reply);
        }

        /// <summary>
        /// Runs the command and sends its result sets, then the rows it changed: SQL Server sums the counts of a
        /// procedure's statements, while MariaDB tells those of its last statement only, so for a procedure the
        /// count is the session's handler writes, updates and deletes during the call.
        /// </summary>
        void Execute(MySqlCommand cmd, string proc, Reply reply) {
            try {
                long before = proc != null ? Changes() : 0;
                using (cmd)
                using (var rd = cmd.ExecuteReader()) {
                    do { if (rd.FieldCount > 0) reply.ResultSet(rd); } while (rd.NextResult());
                    rd.Close();
                    long count = proc != null ? Changes() - before : rd.RecordsAffected;
                    if (count > 0 || proc == null && count == 0) reply.Done(0x10, 0xc3, count);
                }
            } catch (MySqlException e) {
                Console.WriteLine($"{proc ?? cmd.CommandText}: {e.Message}");
                reply.Error(e.Number, 16, e.Message, proc ?? "");
                reply.Done(0x02, 0, 0);
            }
        }

        long Changes() {
            using (var q = new MySqlCommand("SELECT SUM(VARIABLE_VALUE) FROM information_schema.SESSION_STATUS " +
                "WHERE VARIABLE_NAME IN ('HANDLER_WRITE', 'HANDLER_UPDATE', 'HANDLER_DELETE')", db))
                return Convert.ToInt64(q.ExecuteScalar());
        }
    }

    /// <summary>Reads the values of an RPC request (parameters and table-valued parameters).</summary>
    class TdsReader {
        readonly byte[] m;
        int pos;
        public TdsReader(byte[] m, int pos) { this.m = m; this.pos = pos; }
        public bool More => pos < m.Length;
        public byte U8() => m[pos++];
        public int U16() { pos += 2; return BitConverter.ToUInt16(m, pos - 2); }
        public uint U32() { pos += 4; return BitConverter.ToUInt32(m, pos - 4); }
        public long Int(int n) { long v = 0; for (int i = n - 1; i >= 0; i--) v = v << 8 | m[pos + i]; pos += n; return v; }
        public string Text(int bytes, Encoding enc) { pos += bytes; return enc.GetString(m, pos - bytes, bytes); }
        public string BVarChar() => Text(U8() * 2, Encoding.Unicode);
        static readonly Encoding Cp1252 = Encoding.GetEncoding(1252);

        /// <summary>TYPE_INFO: (type, length, precision, scale).</summary>
        public (byte type, int len, byte prec, byte scale) Type() {
            byte t = U8();
            switch (t) {
                case 0x26: case 0x68: case 0x6d: case 0x6f: return (t, U8(), 0, 0);    // intn, bitn, floatn, datetimen
                case 0x28: return (t, 3, 0, 0);                                           // date
                case 0x2a: return (t, 0, 0, U8());                                        // datetime2
                case 0x6a: case 0x6c: return (t, U8(), U8(), U8());                       // decimal, numeric
                case 0xe7: case 0xef: case 0xa7: case 0xaf: { int len = U16(); pos += 5; return (t, len, 0, 0); }  // n/var/char + collation
                case 0xf3: BVarChar(); BVarChar(); BVarChar(); return (t, 0, 0, 0);     // table type: db, schema, name
                default: throw new NotSupportedException($"TDS type 0x{t:x2}");
            }
        }

        public object Value((byte type, int len, byte prec, byte scale) t) {
            switch (t.type) {
                case 0x26: {
                    int n = U8();
                    return n == 0 ? null : n == 1 ? (byte)Int(1) : n == 2 ? (short)Int(2) : n == 4 ? (int)Int(4) : (object)Int(8);
                }
                case 0x68: return U8() == 0 ? null : (object)(U8() != 0);
                case 0x6d: {
                    int n = U8();
                    pos += n;
                    return n == 0 ? null : n == 4 ? BitConverter.ToSingle(m, pos - 4) : (object)BitConverter.ToDouble(m, pos - 8);
                }
                case 0x6f: {
                    int n = U8();
                    if (n == 0) return null;
                    if (n == 4) return new DateTime(1900, 1, 1).AddDays(Int(2)).AddMinutes(Int(2));
                    return new DateTime(1900, 1, 1).AddDays((int)Int(4)).AddMilliseconds(Math.Round(U32() / 0.3));
                }
                case 0x28: return U8() == 0 ? null : (object)new DateTime(1, 1, 1).AddDays(Int(3));
                case 0x2a: {
                    int n = U8();
                    if (n == 0) return null;
                    long time = Int(n - 3);
                    return new DateTime(1, 1, 1).AddDays(Int(3)).AddTicks(time * (long)Math.Pow(10, 7 - t.scale));
                }
                case 0x6a: case 0x6c: {
                    int n = U8();
                    if (n == 0) return null;
                    bool negative = U8() == 0;
                    var mag = new byte[16];
                    Array.Copy(m, pos, mag, 0, n - 1);
                    pos += n - 1;
                    return new decimal(BitConverter.ToInt32(mag, 0), BitConverter.ToInt32(mag, 4), BitConverter.ToInt32(mag, 8), negative, t.scale);
                }
                case 0xe7: case 0xef: case 0xa7: case 0xaf: {
                    var enc = t.type == 0xe7 || t.type == 0xef ? Encoding.Unicode : Cp1252;
                    if (t.len == 0xffff) return Plp(enc);
                    int n = U16();
                    return n == 0xffff ? null : Text(n, enc);
                }
                case 0xf3: return Table();
            }
            throw new NotSupportedException($"TDS type 0x{t.type:x2}");
        }

        /// <summary>A (max) value: total length (all ones for NULL), then chunks up to a zero length.</summary>
        string Plp(Encoding enc) {
            if (Int(8) == -1) return null;
            var buf = new MemoryStream();
            for (uint n; (n = U32()) != 0; pos += (int)n) buf.Write(m, pos, (int)n);
            return enc.GetString(buf.ToArray());
        }

        /// <summary>A table-valued parameter: column metadata (names come empty), then the rows.</summary>
        List<object[]> Table() {
            int count = U16();
            var cols = new List<(byte, int, byte, byte)>();
            for (int i = 0; i < count && count != 0xffff; i++) {
                pos += 6;   // user type, flags
                cols.Add(Type());
                BVarChar();
            }
            // Optional tokens, then the end of metadata: the key of a DataTable with a primary key comes as order/unique
            // (0x10: count, then column and flags each) or column ordering (0x11: count, then columns)
            // (ACO_DeterminacionWebManager.ApproveArchivoDocumentacion: @Lotes, a DataTable loaded from a MySQL reader).
            for (byte tok; (tok = U8()) != 0;) { int n = U16(); pos += n * (tok == 0x10 ? 3 : 2); }
            var rows = new List<object[]>();
            while (U8() == 0x01) rows.Add(cols.Select(Value).ToArray());
            return rows;
        }
    }

    /// <summary>A reply: tokens gathered, then sent in packets of at most 8000 bytes.</summary>
    class Reply {
        static readonly byte[] CollationBytes = { 0x09, 0x04, 0xd0, 0x00, 0x34 };
        readonly MemoryStream ms = new MemoryStream();
        int doneAt = -1;
        bool endsWithDone;

        void U8(int v) => ms.WriteByte((byte)v);
        void U16(int v) { U8(v); U8(v >> 8); }
        void U32(long v) { U16((int)v); U16((int)(v >> 16)); }
        void U64(long v) { U32(v); U32(v >> 32); }
        void Bytes(byte[] b) => ms.Write(b, 0, b.Length);
        void BVarChar(string s) { U8(s.Length); Bytes(Encoding.Unicode.GetBytes(s)); }

        /// <summary>Starts a token; a DONE before it gets the "more" bit.</summary>
        void Token(byte token) {
            if (endsWithDone) ms.GetBuffer()[doneAt] |= 0x01;
            endsWithDone = false;
            U8(token);
        }

        public void Done(int status, int command, long count) {
            Token(0xfd);
            doneAt = (int)ms.Position;
            U16(status); U16(command); U64(count);
            endsWithDone = true;
        }

        public void Error(int number, int cls, string message, string proc = "") {
            Token(0xaa);
            U16(4 + 1 + 1 + 2 + message.Length * 2 + 1 + 1 + proc.Length * 2 + 4);
            U32(number); U8(1); U8(cls);
            U16(message.Length); Bytes(Encoding.Unicode.GetBytes(message));
            BVarChar(""); BVarChar(proc); U32(1);
        }

        public void EnvChange(int type, string value, string old) {
            Token(0xe3);
            U16(3 + (value.Length + old.Length) * 2);
            U8(type); BVarChar(value); BVarChar(old);
        }

        public void Collation() { Token(0xe3); U16(8); U8(7); U8(5); Bytes(CollationBytes); U8(0); }

        public void LoginAck() {
            const string name = "Microsoft SQL Server";
            Token(0xad);
            U16(1 + 4 + 1 + name.Length * 2 + 4);
            U8(1); Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 }); BVarChar(name); Bytes(new byte[] { 15, 0, 0x07, 0xd0 });
        }

        enum Kind { Bit, TinyInt, SmallInt, Int, BigInt, Real, Float, Decimal, Date, DateTime, NVarChar }

        /// <summary>
        /// A result set, with the SQL Server types that the code reads: TINYINT(1) (boolean) as bit, INT as int,
        /// BIGINT as bigint (but an unnamed COUNT as int, as T-SQL's COUNT is), DOUBLE as float, DECIMAL as
        /// decimal(38, the largest scale of its values), DATE as date, DATETIME as datetime, the rest as nvarchar(max).
        /// </summary>
        public void ResultSet(MySqlDataReader rd) {
            var rows = new List<object[]>();
            while (rd.Read()) { var row = new object[rd.FieldCount]; rd.GetValues(row); rows.Add(row); }
            var kinds = new Kind[rd.FieldCount];
            var scales = new byte[rd.FieldCount];
            for (int i = 0; i < kinds.Length; i++) {
                var t = rd.GetFieldType(i);
                kinds[i] = t == typeof(bool) ? Kind.Bit : t == typeof(byte) ? Kind.TinyInt
                    : t == typeof(sbyte) || t == typeof(short) ? Kind.SmallInt
                    : t == typeof(int) || t == typeof(ushort) ? Kind.Int
                    : t == typeof(uint) || t == typeof(ulong) || t == typeof(long) ? (rd.GetName(i).StartsWith("COUNT(", StringComparison.OrdinalIgnoreCase) ? Kind.Int : Kind.BigInt)
                    : t == typeof(float) ? Kind.Real : t == typeof(double) ? Kind.Float : t == typeof(decimal) ? Kind.Decimal
                    : t == typeof(DateTime) ? (rd.GetDataTypeName(i) == "DATE" ? Kind.Date : Kind.DateTime) : Kind.NVarChar;
                if (kinds[i] == Kind.Decimal)
                    scales[i] = rows.Select(r => r[i] is decimal d ? (byte)(decimal.GetBits(d)[3] >> 16) : (byte)0).DefaultIfEmpty().Max();
            }
            Token(0x81);
            U16(kinds.Length);
            for (int i = 0; i < kinds.Length; i++) {
                U32(0); U16(0x0001);   // user type; flags: nullable
                switch (kinds[i]) {
                    case Kind.Bit: U8(0x68); U8(1); break;
                    case Kind.TinyInt: U8(0x26); U8(1); break;
                    case Kind.SmallInt: U8(0x26); U8(2); break;
                    case Kind.Int: U8(0x26); U8(4); break;
                    case Kind.BigInt: U8(0x26); U8(8); break;
                    case Kind.Real: U8(0x6d); U8(4); break;
                    case Kind.Float: U8(0x6d); U8(8); break;
                    case Kind.Decimal: U8(0x6a); U8(17); U8(38); U8(scales[i]); break;
                    case Kind.Date: U8(0x28); break;
                    case Kind.DateTime: U8(0x6f); U8(8); break;
                    default: U8(0xe7); U16(0xffff); Bytes(CollationBytes); break;
                }
                BVarChar(rd.GetName(i));
            }
            foreach (var row in rows) {
                Token(0xd1);
                for (int i = 0; i < row.Length; i++) Value(kinds[i], scales[i], row[i] is DBNull ? null : row[i]);
            }
            Done(0x10, 0xc1, rows.Count);
        }

        void Value(Kind kind, byte scale, object v) {
            switch (kind) {
                case Kind.Bit: if (v == null) U8(0); else { U8(1); U8((bool)v ? 1 : 0); } break;
                case Kind.TinyInt: case Kind.SmallInt: case Kind.Int: case Kind.BigInt: {
                    int n = kind == Kind.TinyInt ? 1 : kind == Kind.SmallInt ? 2 : kind == Kind.Int ? 4 : 8;
                    if (v == null) { U8(0); break; }
                    U8(n);
                    long x = Convert.ToInt64(v);
                    for (int b = 0; b < n; b++) U8((int)(x >> 8 * b));
                    break;
                }
                case Kind.Real: if (v == null) U8(0); else { U8(4); Bytes(BitConverter.GetBytes((float)v)); } break;
                case Kind.Float: if (v == null) U8(0); else { U8(8); Bytes(BitConverter.GetBytes((double)v)); } break;
                case Kind.Decimal: {
                    if (v == null) { U8(0); break; }
                    var d = decimal.Round((decimal)v, scale);
                    int[] bits = decimal.GetBits(d);
                    var mag = new BigInteger(bits.Take(3).SelectMany(BitConverter.GetBytes).Concat(new byte[] { 0 }).ToArray())
                        * BigInteger.Pow(10, scale - (bits[3] >> 16 & 0xff));
                    var bytes = mag.ToByteArray();
                    U8(17); U8(d < 0 ? 0 : 1);
                    for (int b = 0; b < 16; b++) U8(b < bytes.Length ? bytes[b] : 0);
                    break;
                }
                case Kind.Date: {
                    if (v == null) { U8(0); break; }
                    int days = (int)((DateTime)v - DateTime.MinValue).TotalDays;
                    U8(3); U8(days); U8(days >> 8); U8(days >> 16);
                    break;
                }
                case Kind.DateTime: {
                    if (v == null) { U8(0); break; }
                    var t = (DateTime)v;
                    U8(8); U32((long)(t.Date - new DateTime(1900, 1, 1)).TotalDays);
                    U32((long)Math.Round(t.TimeOfDay.TotalMilliseconds * 0.3));
                    break;
                }
                default: {
                    if (v == null) { U64(-1); break; }
                    var s = Encoding.Unicode.GetBytes(v is string str ? str : Convert.ToString(v, CultureInfo.InvariantCulture));
                    U64(s.Length);
                    if (s.Length > 0) { U32(s.Length); Bytes(s); }
                    U32(0);
                    break;
                }
            }
        }

        public void Send(Stream net) {
            if (!endsWithDone) Done(0, 0, 0);
            SendRaw(net, ms.ToArray());
        }

        public static void SendRaw(Stream net, byte[] all) {
            int off = 0;
            byte id = 1;
            do {
                int n = Math.Min(8000 - 8, all.Length - off);
                net.Write(new byte[] { 0x04, (byte)(off + n == all.Length ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0x34, id++, 0 }, 0, 8);
                net.Write(all, off, n);
                off += n;
            } while (off < all.Length);
        }
    }

    /// <summary>The rows of a table-valued parameter as a JSON array of arrays, for MariaDB's JSON_TABLE.</summary>
    static class Json {
        public static string Rows(List<object[]> rows) =>
            "[" + string.Join(",", rows.Select(r => "[" + string.Join(",", r.Select(Value)) + "]")) + "]";

        static string Value(object v) {
            switch (v) {
                case null: return "null";
                case bool b: return b ? "true" : "false";
                case string s: return Text(s);
                case DateTime d: return Text(d.ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture));
                case double d: return d.ToString("R", CultureInfo.InvariantCulture);
                case float f: return f.ToString("R", CultureInfo.InvariantCulture);
                default: return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }

        static string Text(string s) {
            var sb = new StringBuilder("\"");
            foreach (char c in s)
                sb.Append(c == '"' || c == '\\' ? "\\" + c : c < 0x20 ? $"\\u{(int)c:x4}" : c.ToString());
            return sb.Append('"').ToString();
        }
    }
}
