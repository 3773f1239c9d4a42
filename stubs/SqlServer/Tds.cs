// Stand-in for SQL Server: the TDS side. One TdsConnection per client connection reads TDS 7.4
// messages (PRELOGIN, LOGIN7, SQL batch, RPC, attention, transaction manager request), hands the SQL
// to SqlEngine (SQLite behind it) and writes the results back as TDS tokens. Only what the managed
// System.Data.SqlClient of Mono needs is spoken; the facts it relies on are in the project's notes on
// TDS and in [MS-TDS].
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    /// <summary>
    /// Answers each client message in turn on one TCP connection. Run reads a whole TDS message,
    /// dispatches on its type, builds the reply in a TdsWriter and sends it as packets, so the next
    /// message is read only after the previous reply is out. SQL goes to SqlEngine, and results
    /// come back as COLMETADATA, ROW and DONE tokens.
    /// </summary>
    public sealed class TdsConnection
    {
        const int PacketSize = 4096;
        readonly TcpClient client;
        readonly Stream stream;
        readonly SqlEngine engine;
        byte packetId;
        long transaction; // descriptor of the open transaction, 0 when none
        static long lastTransaction;

        public TdsConnection(TcpClient client, SqlEngine engine)
        {
            this.client = client;
            this.engine = engine;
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
                            // Attention is read only after the previous reply was sent, so this
                            // acknowledges without cancelling anything, unlike SQL Server, which
                            // cancels the request in progress.
                            case 0x06: w.Done(0xFD, 0x20, 0, 0); break; // attention: acknowledge
                            case 0x0E: Transaction(message, w); break;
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
            finally
            {
                if (transaction != 0) engine.End(false); // a transaction left open ends with its connection
                client.Close();
            }
        }

        // transaction manager request: begin (5), commit (7) or rollback (8) of the connection's one
        // transaction; the ENVCHANGE (8 begin, 9 commit, 10 rollback) carries its 8-byte descriptor
        void Transaction(byte[] message, TdsWriter w)
        {
            int request = BitConverter.ToUInt16(message, BitConverter.ToInt32(message, 0));
            var env = new TdsWriter();
            if (request == 5 && transaction == 0)
            {
                engine.Begin();
                transaction = Interlocked.Increment(ref lastTransaction);
                env.U8(8); env.U8(8); env.I64(transaction); env.U8(0);
            }
            else if ((request == 7 || request == 8) && transaction != 0)
            {
                long ended = transaction;
                transaction = 0;
                engine.End(request == 7);
                env.U8((byte)(request == 7 ? 9 : 10)); env.U8(0); env.U8(8); env.I64(ended);
            }
            else throw new SqlEngineException("The SQL Server stand-in does not take transaction manager request " + request + " here.");
            w.Token(0xE3, env);
            w.Done(0xFD, 0, 0, 0);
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
                // SPID bytes stay zero, unlike SQL Server, which puts the session's process id
                // there.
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
            // Reports 4096 as both old and new packet size whatever LOGIN7 asked for, unlike SQL
            // Server, which agrees to the client's requested size.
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
                results = engine.Execute(sql, NewParameters());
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
                // Only procedure id 10 is known; another id becomes a name such as "procedure id
                // 3" for the engine, unlike SQL Server, which runs its other built-in procedures
                // by id.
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

            bool executesql = name == "sp_executesql";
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
                    results = engine.Execute(sql, parameters);
                }
                else
                {
                    foreach (RpcParameter p in list)
                    {
                        if (p.Output) outputs[p.Name] = null;
                        else parameters[p.Name] = p.Value;
                    }
                    results = engine.ExecuteProcedure(name, parameters, outputs);
                }
            }
            catch (Exception e)
            {
                Fail(w, e, sql);
                w.Done(0xFE, 0x02, 0, 0);
                return;
            }
            WriteResults(w, results, 0xFF, true);
            // Always 0, unlike SQL Server, which sends the procedure's return value.
            w.U8(0x79); w.I32(0); // RETURNSTATUS
            for (int i = 0; i < list.Count; i++)
            {
                RpcParameter p = list[i];
                if (!p.Output) continue;
                object value;
                if (!outputs.TryGetValue(p.Name, out value)) value = DBNull.Value;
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

        static void WriteRows(TdsWriter w, SqlResult result)
        {
            int count = result.ColumnNames.Count;
            var types = new TypeInfo[count];
            w.U8(0x81);
            w.U16(count);
            for (int c = 0; c < count; c++)
            {
                types[c] = TypeInfo.ForColumn(result.ColumnTypes[c]);
                w.I32(0);
                w.U16(0x0009);
                types[c].Write(w);
                w.BVarChar(result.ColumnNames[c] ?? "");
            }
            foreach (object[] row in result.Rows)
            {
                w.U8(0xD1);
                for (int c = 0; c < count; c++) types[c].WriteValue(w, row[c]);
            }
        }
    }

    // TYPE_INFO of a parameter or column, and the reading and writing of its values: only the types
    // the Mono client sends (NVARCHAR, VARCHAR for an output, INTN, FLTN, DATETIMN) and the result
    // columns need (NVARCHAR, INTN, FLTN, DATETIMN)
    public sealed class TypeInfo
    {
        public byte Type;
        public int Length;   // length byte of the N types, max length in bytes of the character types
        public byte[] Collation;

        // LCID 0x0409 (English, code page 1252), case-insensitive, sort id 0x34
        public static readonly byte[] DefaultCollation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
        internal static readonly DateTime Base1900 = new DateTime(1900, 1, 1);

        bool IsChar { get { return Type == 0xA7 || Type == 0xE7; } }
        Encoding TextEncoding { get { return Type == 0xE7 ? Encoding.Unicode : Encoding.Latin1; } }

        public static TypeInfo Read(TdsReader r)
        {
            var t = new TypeInfo { Type = r.U8() };
            switch (t.Type)
            {
                case 0x26: case 0x6D: case 0x6F: // INTN FLTN DATETIMN
                    t.Length = r.U8(); break;
                case 0xA7: case 0xE7: // BIGVARCHR NVARCHAR, not (max)
                    t.Length = r.U16(); t.Collation = r.Bytes(5);
                    if (t.Length != 0xFFFF) break;
                    goto default;
                // Other types, and character types of (max) length, give an error here, while SQL
                // Server takes them.
                default:
                    throw new SqlEngineException("The SQL Server stand-in does not take parameters of TDS type 0x" + t.Type.ToString("X2") + ".");
            }
            return t;
        }

        public object ReadValue(TdsReader r)
        {
            int length = IsChar ? r.U16() : r.U8();
            if (length == (IsChar ? 0xFFFF : 0)) return DBNull.Value;
            byte[] b = r.Bytes(length);
            switch (Type)
            {
                case 0x26:
                    if (length == 1) return (int)b[0];
                    if (length == 2) return (int)BitConverter.ToInt16(b, 0);
                    if (length == 4) return BitConverter.ToInt32(b, 0);
                    return BitConverter.ToInt64(b, 0);
                case 0x6D: return length == 4 ? (double)BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0);
                case 0x6F:
                    if (length == 4) return Base1900.AddDays(BitConverter.ToUInt16(b, 0)).AddMinutes(BitConverter.ToUInt16(b, 2));
                    return Base1900.AddDays(BitConverter.ToInt32(b, 0)).AddMilliseconds((long)(BitConverter.ToUInt32(b, 4) / 0.3 + 0.5));
                default: return TextEncoding.GetString(b);
            }
        }

        // the type a result column of this .NET type is sent as
        public static TypeInfo ForColumn(Type type)
        {
            if (type == typeof(int)) return new TypeInfo { Type = 0x26, Length = 4 };
            if (type == typeof(long)) return new TypeInfo { Type = 0x26, Length = 8 };
            if (type == typeof(double)) return new TypeInfo { Type = 0x6D, Length = 8 };
            if (type == typeof(DateTime)) return new TypeInfo { Type = 0x6F, Length = 8 };
            // Other .NET types, decimal and byte arrays included, go out as NVARCHAR text, unlike
            // SQL Server, which sends each column's own type.
            return new TypeInfo { Type = 0xE7, Length = 8000, Collation = DefaultCollation };
        }

        public void Write(TdsWriter w)
        {
            w.U8(Type);
            if (IsChar) { w.U16(Length); w.Bytes(Collation ?? DefaultCollation); }
            else w.U8((byte)Length);
        }

        public void WriteValue(TdsWriter w, object v)
        {
            var inv = CultureInfo.InvariantCulture;
            if (v == null || v is DBNull)
            {
                if (IsChar) w.U16(0xFFFF); else w.U8(0);
                return;
            }
            if (IsChar)
            {
                byte[] data = TextEncoding.GetBytes(Convert.ToString(v, inv));
                if (data.Length > Length) throw new ArgumentException("value longer than its column");
                w.U16(data.Length); w.Bytes(data);
                return;
            }
            w.U8((byte)Length);
            switch (Type)
            {
                case 0x26:
                    if (Length == 4) w.I32(Convert.ToInt32(v, inv)); else w.I64(Convert.ToInt64(v, inv));
                    break;
                case 0x6D: w.Bytes(BitConverter.GetBytes(Convert.ToDouble(v, inv))); break;
                default:
                {
                    DateTime t = Convert.ToDateTime(v, inv);
                    long ticks = (long)(t.TimeOfDay.TotalMilliseconds * 0.3 + 0.5);
                    int days = (t.Date - Base1900).Days;
                    if (ticks >= 300L * 86400) { days++; ticks = 0; }
                    w.I32(days); w.I32((int)ticks);
                    break;
                }
            }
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
        public byte[] Bytes(int n)
        {
            if (position + n > buffer.Length) throw new SqlEngineException("The TDS message ended early.");
            var b = new byte[n];
            Buffer.BlockCopy(buffer, position, b, 0, n);
            position += n;
            return b;
        }
        public string Unicode(int chars) { return Encoding.Unicode.GetString(Bytes(chars * 2)); }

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
