// Stand-in for SQL Server: the TDS side. One TdsConnection per client connection reads TDS 7.4
// messages (PRELOGIN, LOGIN7, SQL batch, RPC, attention), hands the SQL to SqlEngine (SQLite behind
// it) and writes the results back as TDS tokens. Only what the managed System.Data.SqlClient of
// Mono needs is spoken; the facts it relies on are in the project's notes on TDS and in [MS-TDS].
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Numerics;
using System.Text;

namespace SqlServerStandIn
{
    public sealed class TdsConnection
    {
        const int PacketSize = 4096;
        readonly TcpClient client;
        readonly Stream stream;
        readonly SqlEngine engine;
        readonly object engineLock;
        byte packetId;

        public TdsConnection(TcpClient client, SqlEngine engine, object engineLock)
        {
            this.client = client;
            this.engine = engine;
            this.engineLock = engineLock;
            client.NoDelay = true;
            stream = client.GetStream();
        }

        public void Run()
        {
            try
            {
                while (true)
                {
                    byte type;
                    byte[] message = ReadMessage(out type);
                    if (message == null) break;
                    var w = new TdsWriter();
                    try
                    {
                        switch (type)
                        {
                            case 0x12: Prelogin(w); break;
                            case 0x10: Login(w); break;
                            case 0x01: Batch(message, w); break;
                            case 0x03: Rpc(message, w); break;
                            case 0x06: w.Done(0xFD, 0x20, 0, 0); break; // attention: acknowledge
                            default: throw new SqlEngineException("The SQL Server stand-in does not take TDS message type 0x" + type.ToString("X2") + ".");
                        }
                    }
                    catch (Exception e) // a message it cannot read or answer: an error, and the connection goes on
                    {
                        w = new TdsWriter();
                        Fail(w, e, "");
                        w.Done((byte)(type == 0x03 ? 0xFE : 0xFD), 0x02, 0, 0);
                    }
                    Send(w.ToArray());
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (Exception e) { Console.Error.WriteLine("connection closed: " + e); }
            finally { client.Close(); }
        }

        // one message, made of packets up to the one with status bit 0x01 (end of message)
        byte[] ReadMessage(out byte type)
        {
            type = 0;
            var message = new MemoryStream();
            var header = new byte[8];
            while (true)
            {
                if (!ReadFully(header, 8)) return null;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                var data = new byte[length - 8];
                if (!ReadFully(data, data.Length)) return null;
                message.Write(data, 0, data.Length);
                if ((header[1] & 0x01) != 0) return message.ToArray();
            }
        }

        bool ReadFully(byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        // a reply, split into packets of the agreed size
        void Send(byte[] data)
        {
            int offset = 0;
            do
            {
                int chunk = Math.Min(PacketSize - 8, data.Length - offset);
                bool last = offset + chunk == data.Length;
                var packet = new byte[chunk + 8];
                packet[0] = 0x04;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((chunk + 8) >> 8);
                packet[3] = (byte)(chunk + 8);
                packet[6] = ++packetId;
                Buffer.BlockCopy(data, offset, packet, 8, chunk);
                stream.Write(packet, 0, packet.Length);
                offset += chunk;
            } while (offset < data.Length);
            stream.Flush();
        }

        static void Prelogin(TdsWriter w)
        {
            // options: VERSION, ENCRYPTION (0x02 = not supported), INSTOPT, THREADID, MARS; then data
            byte[][] options = { new byte[] { 0x0F, 0x00, 0x07, 0xD0, 0x00, 0x00 }, new byte[] { 0x02 }, new byte[] { 0x00 }, new byte[0], new byte[] { 0x00 } };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                w.U8((byte)i);
                w.U16BE(offset);
                w.U16BE(options[i].Length);
                offset += options[i].Length;
            }
            w.U8(0xFF);
            foreach (byte[] o in options) w.Bytes(o);
        }

        static void Login(TdsWriter w)
        {
            // the credentials are not checked; the database is always ESTIMATE
            var env = new TdsWriter();
            env.U8(1); env.BVarChar("ESTIMATE"); env.BVarChar("master");
            w.Token(0xE3, env);
            env = new TdsWriter();
            env.U8(7); env.U8(5); env.Bytes(TypeInfo.DefaultCollation); env.U8(0);
            w.Token(0xE3, env);
            env = new TdsWriter();
            env.U8(4); env.BVarChar(PacketSize.ToString()); env.BVarChar(PacketSize.ToString());
            w.Token(0xE3, env);
            var ack = new TdsWriter();
            ack.U8(1); ack.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            ack.BVarChar("Microsoft SQL Server"); ack.Bytes(new byte[] { 0x0F, 0x00, 0x07, 0xD0 });
            w.Token(0xAD, ack);
            w.Done(0xFD, 0, 0, 0);
        }

        void Batch(byte[] message, TdsWriter w)
        {
            int headers = BitConverter.ToInt32(message, 0); // ALL_HEADERS, skipped
            string sql = Encoding.Unicode.GetString(message, headers, message.Length - headers);
            List<SqlResult> results;
            try
            {
                lock (engineLock) results = engine.Execute(sql, NewParameters());
            }
            catch (Exception e)
            {
                Fail(w, e, sql);
                w.Done(0xFD, 0x02, 0, 0);
                return;
            }
            WriteResults(w, results, 0xFD, false);
        }

        sealed class RpcParameter
        {
            public string Name;
            public bool Output;
            public TypeInfo Type;
            public object Value;
        }

        void Rpc(byte[] message, TdsWriter w)
        {
            var r = new TdsReader(message, BitConverter.ToInt32(message, 0));
            string name;
            int nameLength = r.U16();
            if (nameLength == 0xFFFF)
            {
                int procId = r.U16();
                name = procId == 10 ? "sp_executesql" : "procedure id " + procId;
            }
            else name = r.Unicode(nameLength);
            r.U16(); // option flags
            var list = new List<RpcParameter>();
            while (!r.End && r.Peek() != 0x80 && r.Peek() != 0xFF)
            {
                var p = new RpcParameter();
                p.Name = r.Unicode(r.U8());
                if (p.Name.Length > 0 && !p.Name.StartsWith("@")) p.Name = "@" + p.Name;
                p.Output = (r.U8() & 0x01) != 0;
                p.Type = TypeInfo.Read(r);
                p.Value = p.Type.ReadValue(r);
                list.Add(p);
            }

            bool executesql = name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)
                || name.EndsWith(".sp_executesql", StringComparison.OrdinalIgnoreCase);
            var parameters = NewParameters();
            var outputs = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            List<SqlResult> results;
            string sql = name;
            try
            {
                if (executesql)
                {
                    sql = list.Count > 0 ? list[0].Value as string : null;
                    if (sql == null) throw new SqlEngineException("sp_executesql needs a statement.");
                    for (int i = 2; i < list.Count; i++) parameters[list[i].Name] = list[i].Value;
                    lock (engineLock) results = engine.Execute(sql, parameters);
                }
                else
                {
                    foreach (RpcParameter p in list)
                    {
                        if (p.Output) outputs[p.Name] = null;
                        else parameters[p.Name] = p.Value;
                    }
                    lock (engineLock) results = engine.ExecuteProcedure(name, parameters, outputs);
                }
            }
            catch (Exception e)
            {
                Fail(w, e, sql);
                w.Done(0xFE, 0x02, 0, 0);
                return;
            }
            WriteResults(w, results, 0xFF, true);
            w.U8(0x79); w.I32(0); // RETURNSTATUS
            for (int i = 0; i < list.Count; i++)
            {
                RpcParameter p = list[i];
                if (!p.Output) continue;
                object value;
                if (executesql || !outputs.TryGetValue(p.Name, out value) || value == null) value = executesql ? p.Value : DBNull.Value;
                w.U8(0xAC); // RETURNVALUE
                w.U16(i);
                w.BVarChar(p.Name);
                w.U8(0x01);
                w.I32(0);
                w.U16(0x0001);
                p.Type.Write(w);
                p.Type.WriteValue(w, value);
            }
            w.Done(0xFE, 0, 0, 0);
        }

        static Dictionary<string, object> NewParameters()
        {
            return new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        }

        static void Fail(TdsWriter w, Exception e, string sql)
        {
            Console.Error.WriteLine("error: " + e.Message + " [" + sql + "]");
            w.Error(e.Message);
        }

        // each result: COLMETADATA and ROWs when it has columns, then DONE (or DONEINPROC in an RPC)
        static void WriteResults(TdsWriter w, List<SqlResult> results, byte doneToken, bool inProc)
        {
            if (results == null || results.Count == 0)
            {
                if (!inProc) w.Done(doneToken, 0, 0, 0);
                return;
            }
            for (int i = 0; i < results.Count; i++)
            {
                SqlResult result = results[i];
                int more = inProc || i < results.Count - 1 ? 0x01 : 0x00;
                if (result.ColumnNames != null && result.ColumnNames.Count > 0)
                {
                    WriteRows(w, result);
                    w.Done(doneToken, 0x10 | more, 0xC1, result.Rows == null ? 0 : result.Rows.Count);
                }
                else if (result.RecordsAffected >= 0)
                    w.Done(doneToken, 0x10 | more, 0xC3, result.RecordsAffected);
                else
                    w.Done(doneToken, more, 0, 0);
            }
        }

        sealed class ColumnTypeException : Exception
        {
            public readonly int Column;
            public ColumnTypeException(int column) { Column = column; }
        }

        static void WriteRows(TdsWriter w, SqlResult result)
        {
            int count = result.ColumnNames.Count;
            var types = new TypeInfo[count];
            for (int c = 0; c < count; c++)
                types[c] = TypeInfo.ForColumn(result.ColumnTypes != null && c < result.ColumnTypes.Count ? result.ColumnTypes[c] : null, result.Rows, c);
            while (true)
            {
                // a value that does not fit its column's type (SQLite keeps any value in any column)
                // turns the column into text; a long text or binary turns it into a (max) column
                var body = new TdsWriter();
                try
                {
                    body.U8(0x81);
                    body.U16(count);
                    for (int c = 0; c < count; c++)
                    {
                        body.I32(0);
                        body.U16(0x0009);
                        types[c].Write(body);
                        body.BVarChar(result.ColumnNames[c] ?? "");
                    }
                    if (result.Rows != null)
                        foreach (object[] row in result.Rows)
                        {
                            body.U8(0xD1);
                            for (int c = 0; c < count; c++)
                            {
                                try { types[c].WriteValue(body, row[c]); }
                                catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
                                { throw new ColumnTypeException(c); }
                            }
                        }
                    w.Bytes(body.ToArray());
                    return;
                }
                catch (ColumnTypeException e)
                {
                    types[e.Column] = types[e.Column].Widened();
                }
            }
        }
    }

    // TYPE_INFO of a parameter or column, and the reading and writing of its values
    public sealed class TypeInfo
    {
        public byte Type;
        public int Length;   // length byte of the N types, max length of the character and binary types
        public byte Precision, Scale;
        public byte[] Collation;

        // LCID 0x0409 (English, code page 1252), case-insensitive, sort id 0x34
        public static readonly byte[] DefaultCollation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        static readonly DateTime Base1900 = new DateTime(1900, 1, 1);
        static readonly Encoding Ansi = Encoding.Latin1;

        bool IsChar { get { return Type == 0xA7 || Type == 0xAF || Type == 0xE7 || Type == 0xEF; } }
        bool IsUnicode { get { return Type == 0xE7 || Type == 0xEF; } }
        bool IsBinary { get { return Type == 0xA5 || Type == 0xAD; } }
        bool IsPlp { get { return (IsChar || IsBinary) && Length == 0xFFFF; } }

        static int FixedLength(byte type)
        {
            switch (type)
            {
                case 0x1F: return 0;                           // NULL
                case 0x30: case 0x32: return 1;                // INT1, BIT
                case 0x34: return 2;                           // INT2
                case 0x38: case 0x3B: case 0x3A: case 0x7A: return 4; // INT4, FLT4, DATETIM4, MONEY4
                case 0x7F: case 0x3E: case 0x3D: case 0x3C: return 8; // INT8, FLT8, DATETIME, MONEY
                default: return -1;
            }
        }

        public static TypeInfo Read(TdsReader r)
        {
            var t = new TypeInfo { Type = r.U8() };
            int fixedLength = FixedLength(t.Type);
            if (fixedLength >= 0) { t.Length = fixedLength; return t; }
            switch (t.Type)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: // INTN BITN FLTN MONEYN DATETIMN GUID
                    t.Length = r.U8(); break;
                case 0x6A: case 0x6C: // DECIMALN NUMERICN
                    t.Length = r.U8(); t.Precision = r.U8(); t.Scale = r.U8(); break;
                case 0x28: break; // DATEN
                case 0x29: case 0x2A: case 0x2B: t.Scale = r.U8(); break; // TIMEN DATETIME2N DATETIMEOFFSETN
                case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                    t.Length = r.U16(); t.Collation = r.Bytes(5); break;
                case 0xA5: case 0xAD:
                    t.Length = r.U16(); break;
                case 0x23: case 0x63: // TEXT NTEXT
                    t.Length = r.I32(); t.Collation = r.Bytes(5); break;
                case 0x22: t.Length = r.I32(); break; // IMAGE
                case 0xF1: // XML
                    if (r.U8() != 0) { r.Unicode(r.U8()); r.Unicode(r.U8()); r.Unicode(r.U16()); }
                    break;
                default:
                    throw new SqlEngineException("The SQL Server stand-in does not take parameters of TDS type 0x" + t.Type.ToString("X2") + ".");
            }
            return t;
        }

        public object ReadValue(TdsReader r)
        {
            int fixedLength = FixedLength(Type);
            int length;
            if (fixedLength >= 0) length = fixedLength;
            else if (Type == 0xF1 || IsPlp) return Decode(r.Plp());
            else if (IsChar || IsBinary)
            {
                length = r.U16();
                if (length == 0xFFFF) return DBNull.Value;
            }
            else if (Type == 0x23 || Type == 0x63 || Type == 0x22)
            {
                length = r.I32();
                if (length < 0) return DBNull.Value;
            }
            else
            {
                length = r.U8();
                if (length == 0) return DBNull.Value;
            }
            if (Type == 0x1F) return DBNull.Value;
            return Decode(r.Bytes(length));
        }

        object Decode(byte[] b)
        {
            if (b == null) return DBNull.Value;
            switch (Type)
            {
                case 0xE7: case 0xEF: case 0x63: case 0xF1: return Encoding.Unicode.GetString(b);
                case 0xA7: case 0xAF: case 0x23: return Ansi.GetString(b);
                case 0xA5: case 0xAD: case 0x22: return b;
                case 0x30: return (int)b[0];
                case 0x32: case 0x68: return b[0] != 0;
                case 0x34: case 0x38: case 0x7F: case 0x26:
                    if (b.Length == 1) return (int)b[0];
                    if (b.Length == 2) return (int)BitConverter.ToInt16(b, 0);
                    if (b.Length == 4) return BitConverter.ToInt32(b, 0);
                    return BitConverter.ToInt64(b, 0);
                case 0x3B: case 0x3E: case 0x6D:
                    return b.Length == 4 ? (double)BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                case 0x3C: case 0x7A: case 0x6E:
                    if (b.Length == 4) return BitConverter.ToInt32(b, 0) / 10000m;
                    return ((long)BitConverter.ToInt32(b, 0) << 32 | BitConverter.ToUInt32(b, 4)) / 10000m;
                case 0x3D: case 0x3A: case 0x6F:
                    if (b.Length == 4) return Base1900.AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2));
                    return Base1900.AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds((long)(BitConverter.ToUInt32(b, 4) / 0.3 + 0.5));
                case 0x6A: case 0x6C:
                {
                    string digits = new BigInteger(new ReadOnlySpan<byte>(b, 1, b.Length - 1), true).ToString().PadLeft(Scale + 1, '0');
                    if (Scale > 0) digits = digits.Insert(digits.Length - Scale, ".");
                    decimal d = decimal.Parse(digits, CultureInfo.InvariantCulture);
                    return b[0] == 1 ? d : -d;
                }
                case 0x24: return new Guid(b).ToString();
                case 0x28: return DateTime.MinValue.AddDays(Int(b, 0, 3));
                case 0x29: case 0x2A: case 0x2B:
                {
                    int timeLength = Scale <= 2 ? 3 : Scale <= 4 ? 4 : 5;
                    long units = Int(b, 0, timeLength);
                    for (int i = Scale; i < 7; i++) units *= 10;
                    var time = new TimeSpan(units);
                    if (Type == 0x29) return time;
                    DateTime date = DateTime.MinValue.AddDays(Int(b, timeLength, 3)) + time;
                    if (Type == 0x2B) date = date.AddMinutes(BitConverter.ToInt16(b, timeLength + 3));
                    return date;
                }
            }
            return DBNull.Value;
        }

        static long Int(byte[] b, int offset, int count)
        {
            long v = 0;
            for (int i = count - 1; i >= 0; i--) v = (v << 8) | b[offset + i];
            return v;
        }

        // the type a result column of this .NET type is sent as
        public static TypeInfo ForColumn(Type type, List<object[]> rows, int column)
        {
            if (type == typeof(int) || type == typeof(short) || type == typeof(byte) || type == typeof(sbyte) || type == typeof(ushort))
                return new TypeInfo { Type = 0x26, Length = 4 };
            if (type == typeof(long) || type == typeof(uint) || type == typeof(ulong))
                return new TypeInfo { Type = 0x26, Length = 8 };
            if (type == typeof(double) || type == typeof(float))
                return new TypeInfo { Type = 0x6D, Length = 8 };
            if (type == typeof(DateTime))
                return new TypeInfo { Type = 0x6F, Length = 8 };
            if (type == typeof(bool))
                return new TypeInfo { Type = 0x68, Length = 1 };
            if (type == typeof(byte[]))
                return new TypeInfo { Type = 0xA5, Length = 8000 };
            if (type == typeof(decimal))
            {
                int scale = 0;
                if (rows != null)
                    foreach (object[] row in rows)
                        if (row[column] is decimal d) scale = Math.Max(scale, d.Scale);
                return new TypeInfo { Type = 0x6A, Length = 17, Precision = 38, Scale = (byte)scale };
            }
            return new TypeInfo { Type = 0xE7, Length = 8000, Collation = DefaultCollation };
        }


        // the next wider type when a value does not fit: text to (max) text, anything else to text
        public TypeInfo Widened()
        {
            if (IsChar || IsBinary)
            {
                if (Length == 0xFFFF) throw new InvalidOperationException("value does not fit a (max) column");
                return new TypeInfo { Type = Type, Length = 0xFFFF, Collation = Collation };
            }
            return new TypeInfo { Type = 0xE7, Length = 8000, Collation = DefaultCollation };
        }

        public void Write(TdsWriter w)
        {
            w.U8(Type);
            int fixedLength = FixedLength(Type);
            if (fixedLength >= 0) return;
            switch (Type)
            {
                case 0x6A: case 0x6C: w.U8((byte)Length); w.U8(Precision); w.U8(Scale); break;
                case 0x28: break;
                case 0x29: case 0x2A: case 0x2B: w.U8(Scale); break;
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: w.U16(Length); w.Bytes(Collation ?? DefaultCollation); break;
                case 0xA5: case 0xAD: w.U16(Length); break;
                case 0x23: case 0x63: w.I32(Length); w.Bytes(Collation ?? DefaultCollation); break;
                case 0x22: w.I32(Length); break;
                case 0xF1: w.U8(0); break;
                default: w.U8((byte)Length); break;
            }
        }

        public void WriteValue(TdsWriter w, object v)
        {
            var inv = CultureInfo.InvariantCulture;
            bool isNull = v == null || v is DBNull;
            if (IsChar || IsBinary || Type == 0xF1 || Type == 0x23 || Type == 0x63 || Type == 0x22)
            {
                byte[] data = null;
                if (!isNull)
                {
                    if (IsBinary || Type == 0x22) data = v as byte[] ?? throw new InvalidCastException();
                    else
                    {
                        string s = v is DateTime dt ? dt.ToString("yyyy-MM-dd HH:mm:ss.fff", inv) : Convert.ToString(v, inv);
                        data = IsUnicode || Type == 0xF1 || Type == 0x63 ? Encoding.Unicode.GetBytes(s) : Ansi.GetBytes(s);
                    }
                }
                if (Type == 0xF1 || IsPlp) { w.Plp(data); return; }
                if (Type == 0x23 || Type == 0x63 || Type == 0x22)
                {
                    if (data == null) { w.I32(-1); return; }
                    w.I32(data.Length); w.Bytes(data); return;
                }
                if (data == null) { w.U16(0xFFFF); return; }
                if (data.Length > Length) throw new ArgumentException("value longer than its column");
                w.U16(data.Length); w.Bytes(data);
                return;
            }
            int fixedLength = FixedLength(Type);
            if (isNull)
            {
                if (fixedLength >= 0) w.Bytes(new byte[fixedLength]); // no NULL in a fixed type
                else w.U8(0);
                return;
            }
            int length = fixedLength >= 0 ? fixedLength : Length;
            var b = new TdsWriter();
            switch (Type)
            {
                case 0x30: case 0x34: case 0x38: case 0x7F: case 0x26:
                {
                    long n = Convert.ToInt64(v is string ? decimal.Parse((string)v, inv) : v, inv);
                    if (length == 1) b.U8(checked((byte)n));
                    else if (length == 2) b.U16(checked((short)n));
                    else if (length == 4) b.I32(checked((int)n));
                    else b.I64(n);
                    break;
                }
                case 0x32: case 0x68: b.U8((byte)(Convert.ToBoolean(v, inv) ? 1 : 0)); break;
                case 0x3B: case 0x3E: case 0x6D:
                {
                    double d = Convert.ToDouble(v, inv);
                    if (length == 4) b.Bytes(BitConverter.GetBytes((float)d)); else b.Bytes(BitConverter.GetBytes(d));
                    break;
                }
                case 0x3C: case 0x7A: case 0x6E:
                {
                    long m = (long)Math.Round(Convert.ToDecimal(v, inv) * 10000m);
                    if (length == 4) b.I32(checked((int)m)); else { b.I32((int)(m >> 32)); b.I32((int)m); }
                    break;
                }
                case 0x3D: case 0x3A: case 0x6F:
                {
                    DateTime t = v is string ? DateTime.Parse((string)v, inv) : Convert.ToDateTime(v, inv);
                    int days = (t.Date - Base1900).Days;
                    if (length == 4) { b.U16(days); b.U16((int)t.TimeOfDay.TotalMinutes); break; }
                    long ticks = (long)(t.TimeOfDay.TotalMilliseconds * 0.3 + 0.5);
                    if (ticks >= 300L * 86400) { days++; ticks = 0; }
                    b.I32(days); b.I32((int)ticks);
                    break;
                }
                case 0x6A: case 0x6C:
                {
                    decimal d = Math.Round(Convert.ToDecimal(v, inv), Math.Min((int)Scale, 28));
                    string digits = Math.Abs(d).ToString("F" + Scale, inv).Replace(".", "");
                    byte[] magnitude = BigInteger.Parse(digits, inv).ToByteArray(true, false);
                    if (magnitude.Length > length - 1) throw new OverflowException();
                    b.U8((byte)(d < 0 ? 0 : 1));
                    b.Bytes(magnitude); b.Bytes(new byte[length - 1 - magnitude.Length]);
                    break;
                }
                case 0x24: b.Bytes((v is Guid g ? g : Guid.Parse(Convert.ToString(v, inv))).ToByteArray()); break;
                case 0x28: case 0x29: case 0x2A: case 0x2B:
                {
                    DateTime t = v is TimeSpan ts ? DateTime.MinValue + ts : v is string ? DateTime.Parse((string)v, inv) : Convert.ToDateTime(v, inv);
                    if (Type != 0x28)
                    {
                        int timeLength = Scale <= 2 ? 3 : Scale <= 4 ? 4 : 5;
                        long units = t.TimeOfDay.Ticks;
                        for (int i = Scale; i < 7; i++) units /= 10;
                        b.Bytes(BitConverter.GetBytes(units), timeLength);
                    }
                    if (Type != 0x29) b.Bytes(BitConverter.GetBytes((t.Date - DateTime.MinValue).Days), 3);
                    if (Type == 0x2B) b.U16(0);
                    break;
                }
                default: throw new InvalidCastException();
            }
            byte[] value = b.ToArray();
            if (fixedLength < 0) w.U8((byte)value.Length);
            w.Bytes(value);
        }
    }

    public sealed class TdsReader
    {
        readonly byte[] buffer;
        int position;
        public TdsReader(byte[] buffer, int position) { this.buffer = buffer; this.position = position; }
        public bool End { get { return position >= buffer.Length; } }
        public byte Peek() { return buffer[position]; }
        public byte U8() { return buffer[position++]; }
        public int U16() { int v = BitConverter.ToUInt16(buffer, position); position += 2; return v; }
        public int I32() { int v = BitConverter.ToInt32(buffer, position); position += 4; return v; }
        public byte[] Bytes(int n)
        {
            if (position + n > buffer.Length) throw new SqlEngineException("The TDS message ended early.");
            var b = new byte[n];
            Buffer.BlockCopy(buffer, position, b, 0, n);
            position += n;
            return b;
        }
        public string Unicode(int chars) { return Encoding.Unicode.GetString(Bytes(chars * 2)); }

        // PLP: total length (8; all ones = NULL), then chunks of length (4) + data, ended by a 0 length
        public byte[] Plp()
        {
            ulong total = BitConverter.ToUInt64(buffer, position);
            position += 8;
            if (total == ulong.MaxValue) return null;
            var data = new MemoryStream();
            while (true)
            {
                int chunk = I32();
                if (chunk == 0) return data.ToArray();
                data.Write(Bytes(chunk), 0, chunk);
            }
        }
    }

    public sealed class TdsWriter
    {
        readonly MemoryStream buffer = new MemoryStream();
        public byte[] ToArray() { return buffer.ToArray(); }
        public void U8(byte v) { buffer.WriteByte(v); }
        public void U16(int v) { buffer.WriteByte((byte)v); buffer.WriteByte((byte)(v >> 8)); }
        public void U16BE(int v) { buffer.WriteByte((byte)(v >> 8)); buffer.WriteByte((byte)v); }
        public void I32(int v) { Bytes(BitConverter.GetBytes(v)); }
        public void I64(long v) { Bytes(BitConverter.GetBytes(v)); }
        public void Bytes(byte[] b) { buffer.Write(b, 0, b.Length); }
        public void Bytes(byte[] b, int count) { buffer.Write(b, 0, count); }
        public void BVarChar(string s)
        {
            if (s.Length > 255) s = s.Substring(0, 255);
            U8((byte)s.Length); Bytes(Encoding.Unicode.GetBytes(s));
        }
        public void UsVarChar(string s)
        {
            if (s.Length > 30000) s = s.Substring(0, 30000);
            U16(s.Length); Bytes(Encoding.Unicode.GetBytes(s));
        }
        public void Plp(byte[] data)
        {
            if (data == null) { I64(-1); return; }
            I64(data.Length);
            if (data.Length > 0) { I32(data.Length); Bytes(data); }
            I32(0);
        }

        // a token with a 2-byte length before its body
        public void Token(byte token, TdsWriter body)
        {
            byte[] b = body.ToArray();
            U8(token); U16(b.Length); Bytes(b);
        }

        // DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF): status, current command, row count
        public void Done(byte token, int status, int command, long rows)
        {
            U8(token); U16(status); U16(command); I64(rows);
        }

        // ERROR token of class 16: the client throws SqlException with this message
        public void Error(string message)
        {
            var body = new TdsWriter();
            body.I32(50000); body.U8(1); body.U8(16);
            body.UsVarChar(message ?? "error");
            body.BVarChar("ESTIMATE"); body.BVarChar(""); body.I32(1);
            Token(0xAA, body);
        }
    }
}
