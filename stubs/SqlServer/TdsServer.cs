// Stand-in for Microsoft SQL Server: the TDS 7.4 side, enough for System.Data.SqlClient without
// encryption (PRELOGIN, LOGIN7, SQL batches, RPC calls, attention), written from the public MS-TDS
// specification. Every answer is computed by SQLite through SqlEngine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Numerics;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    public class TdsServer : IDisposable
    {
        private const byte Reply = 0x04;
        private const int PacketSize = 4096;
        private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        private readonly TcpListener listener;
        private readonly string databasePath;

        public int Port { get; private set; }

        private TdsServer(int port, string databasePath)
        {
            this.databasePath = databasePath;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        /// <summary>
        /// Makes a fresh database file, runs the script's batches in it, then serves 127.0.0.1:port,
        /// each client connection on its own thread with its own SQLite connection.
        /// </summary>
        public static TdsServer Start(int port, string scriptPath)
        {
            string databasePath = Path.Combine(Path.GetTempPath(), "sqlserver-standin-" + port + ".db");
            // The database file is deleted and rebuilt from the script on each start, so nothing
            // clients wrote survives a restart, unlike a SQL Server database.
            File.Delete(databasePath);
            using (SqlEngine engine = new SqlEngine(databasePath))
            {
                engine.RunScript(scriptPath);
            }
            TdsServer server = new TdsServer(port, databasePath);
            new Thread(server.Accept) { IsBackground = true }.Start();
            return server;
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // The listener was stopped.
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            using (SqlEngine engine = new SqlEngine(databasePath))
            {
                try
                {
                    while (true)
                    {
                        byte type;
                        byte[] message = ReadMessage(stream, out type);
                        if (message == null) return;
                        TokenWriter reply = new TokenWriter();
                        switch (type)
                        {
                            case 0x12:
                                reply.Bytes(new byte[] { 0x01, 0x00, 0x06, 0x00, 0x01, 0xFF, 0x02 });
                                break;
                            case 0x10:
                                // Nothing in the login message is read: the user, password and
                                // database are never checked, so every login succeeds, unlike on
                                // SQL Server.
                                WriteLoginReply(reply);
                                break;
                            case 0x01:
                                Execute(reply, false, () => engine.ExecuteBatch(Encoding.Unicode.GetString(message, HeadersLength(message), message.Length - HeadersLength(message))));
                                break;
                            case 0x03:
                                Execute(reply, true, () => Call(engine, message));
                                break;
                            case 0x06:
                                reply.Done(0xFD, 0x20, 0, 0);
                                break;
                            // Any other kind of message closes the connection with no reply, where
                            // SQL Server handles more kinds, such as transaction manager requests.
                            default:
                                return;
                        }
                        Send(stream, reply.ToArray());
                    }
                }
                catch (IOException)
                {
                    // The client went away.
                }
            }
        }

        private static void WriteLoginReply(TokenWriter reply)
        {
            reply.Byte(0xE3);
            reply.UShort(8);
            reply.Byte(7);
            reply.Byte(5);
            reply.Bytes(Collation);
            reply.Byte(0);
            string program = "Microsoft SQL Server";
            reply.Byte(0xAD);
            reply.UShort((ushort)(1 + 4 + 1 + program.Length * 2 + 4));
            reply.Byte(1);
            reply.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            reply.BVarChar(program);
            reply.Bytes(new byte[] { 16, 0, 0, 0 });
            reply.Done(0xFD, 0, 0, 0);
        }

        /// <summary>Runs a request; its results become tokens, a failure an ERROR of class 16.</summary>
        private static void Execute(TokenWriter reply, bool isRpc, Func<BatchResult> run)
        {
            byte inner = isRpc ? (byte)0xFF : (byte)0xFD;
            byte final = isRpc ? (byte)0xFE : (byte)0xFD;
            BatchResult result;
            try
            {
                result = run();
            }
            catch (Exception e)
            {
                // A failure not raised as SqlServerError, such as a SQLite error, goes back as
                // number 50000 with SQLite's own message. Clients therefore see other numbers and
                // texts than SQL Server gives for the same failure.
                reply.Error(e is SqlServerError error ? error.Number : 50000, e.Message);
                reply.Done(final, 0x02, 0, 0);
                return;
            }
            foreach (StatementResult statement in result.Statements)
            {
                if (statement.Columns != null)
                {
                    reply.ResultSet(statement.Columns, statement.Rows);
                    reply.Done(inner, 0x11, 0xC1, statement.Rows.Count);
                }
                else if (statement.RecordsAffected >= 0)
                {
                    reply.Done(inner, 0x11, 0xC5, statement.RecordsAffected);
                }
            }
            for (int i = 0; i < result.OutputParameters.Count; i++)
                reply.ReturnValue(i, result.OutputParameters[i]);
            reply.Done(final, 0, 0, 0);
        }

        /// <summary>An RPC request: a procedure by name, or sp_executesql by its well-known id.</summary>
        private static BatchResult Call(SqlEngine engine, byte[] message)
        {
            TokenReader reader = new TokenReader(message, HeadersLength(message));
            ushort nameLength = reader.UShort();
            // Only procedure id 10 is known here. Any other id gives an empty name, which then
            // fails as a procedure that cannot be found, whereas SQL Server also serves its other
            // well-known procedures, such as sp_prepare.
            string name = nameLength == 0xFFFF ? (reader.UShort() == 10 ? "sp_executesql" : "") : reader.String(nameLength);
            reader.UShort();
            List<SqlArgument> arguments = new List<SqlArgument>();
            while (reader.More && reader.Peek() != 0x80 && reader.Peek() != 0xFF)
            {
                SqlArgument argument = new SqlArgument();
                argument.Name = reader.String(reader.Byte());
                byte status = reader.Byte();
                argument.IsOutput = (status & 0x01) != 0;
                argument.UseDefault = (status & 0x02) != 0;
                argument.Value = reader.TypedValue();
                arguments.Add(argument);
            }
            if (name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) return engine.ExecuteSql(arguments);
            return engine.ExecuteProcedure(name, arguments);
        }

        private static int HeadersLength(byte[] message)
        {
            return BitConverter.ToInt32(message, 0);
        }

        private static byte[] ReadMessage(Stream stream, out byte type)
        {
            MemoryStream payload = new MemoryStream();
            byte[] header = new byte[8];
            type = 0;
            while (true)
            {
                if (!ReadFully(stream, header, 8)) return null;
                type = header[0];
                int length = (header[2] << 8) | header[3];
                byte[] body = new byte[length - 8];
                if (!ReadFully(stream, body, body.Length)) return null;
                payload.Write(body, 0, body.Length);
                if ((header[1] & 0x01) != 0) return payload.ToArray();
            }
        }

        private static bool ReadFully(Stream stream, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n == 0) return false;
                read += n;
            }
            return true;
        }

        private static void Send(Stream stream, byte[] payload)
        {
            int offset = 0;
            byte packetId = 1;
            do
            {
                // Replies are cut into fixed 4096-byte packets whatever packet size the client's
                // login asked for, and no change of packet size is announced.
                int size = Math.Min(PacketSize - 8, payload.Length - offset);
                bool last = offset + size == payload.Length;
                byte[] packet = new byte[size + 8];
                packet[0] = Reply;
                packet[1] = (byte)(last ? 0x01 : 0x00);
                packet[2] = (byte)((size + 8) >> 8);
                packet[3] = (byte)(size + 8);
                packet[6] = packetId++;
                Buffer.BlockCopy(payload, offset, packet, 8, size);
                stream.Write(packet, 0, packet.Length);
                offset += size;
            } while (offset < payload.Length);
            stream.Flush();
        }

        public void Dispose()
        {
            listener.Stop();
        }

        /// <summary>Reads the parameters of an RPC request.</summary>
        private class TokenReader
        {
            private readonly byte[] data;
            private int position;

            public TokenReader(byte[] data, int position)
            {
                this.data = data;
                this.position = position;
            }

            public bool More { get { return position < data.Length; } }
            public byte Peek() { return data[position]; }
            public byte Byte() { return data[position++]; }
            public ushort UShort() { ushort v = BitConverter.ToUInt16(data, position); position += 2; return v; }
            public byte[] Bytes(int count) { byte[] v = new byte[count]; Buffer.BlockCopy(data, position, v, 0, count); position += count; return v; }
            public string String(int chars) { return Encoding.Unicode.GetString(Bytes(chars * 2)); }

            /// <summary>TYPE_INFO followed by the value, as .NET value or DBNull.</summary>
            public object TypedValue()
            {
                byte type = Byte();
                switch (type)
                {
                    case 0x26: // INTN
                    case 0x68: // BITN
                    case 0x6D: // FLTN
                    case 0x6F: // DATETIMN
                        {
                            Byte();
                            int length = Byte();
                            if (length == 0) return DBNull.Value;
                            byte[] v = Bytes(length);
                            if (type == 0x68) return v[0] != 0;
                            if (type == 0x6D) return length == 4 ? BitConverter.ToSingle(v, 0) : BitConverter.ToDouble(v, 0);
                            if (type == 0x6F)
                            {
                                if (length == 4) return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(v, 0)).AddMinutes(BitConverter.ToUInt16(v, 2));
                                return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(v, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(v, 4) * 10 / 3.0));
                            }
                            if (length == 1) return (long)v[0];
                            if (length == 2) return (long)BitConverter.ToInt16(v, 0);
                            if (length == 4) return (long)BitConverter.ToInt32(v, 0);
                            return BitConverter.ToInt64(v, 0);
                        }
                    case 0x6A: // DECIMALN
                    case 0x6C: // NUMERICN
                        {
                            Byte();
                            Byte();
                            int scale = Byte();
                            int length = Byte();
                            if (length == 0) return DBNull.Value;
                            bool positive = Byte() == 1;
                            byte[] magnitude = Bytes(length - 1);
                            decimal value = (decimal)new BigInteger(magnitude, true) / (decimal)Math.Pow(10, scale);
                            return positive ? value : -value;
                        }
                    case 0xE7: // NVARCHAR
                    case 0xA7: // BIGVARCHAR
                    case 0xA5: // BIGVARBINARY
                        {
                            ushort maxLength = UShort();
                            if (type != 0xA5) Bytes(5);
                            byte[] v = maxLength == 0xFFFF ? Plp() : ShortLengthBytes();
                            if (v == null) return DBNull.Value;
                            if (type == 0xA5) return v;
                            // VARCHAR text is always read as Latin-1, where SQL Server uses the
                            // code page of the value's collation.
                            return type == 0xE7 ? Encoding.Unicode.GetString(v) : Encoding.Latin1.GetString(v);
                        }
                    default:
                        // Other parameter types, such as uniqueidentifier, date, time, datetime2
                        // or money, end up here and fail with error 50000, while SQL Server
                        // accepts them.
                        throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported by the stand-in.");
                }
            }

            private byte[] ShortLengthBytes()
            {
                ushort length = UShort();
                return length == 0xFFFF ? null : Bytes(length);
            }

            private byte[] Plp()
            {
                ulong total = BitConverter.ToUInt64(data, position);
                position += 8;
                if (total == ulong.MaxValue) return null;
                MemoryStream value = new MemoryStream();
                while (true)
                {
                    int chunk = BitConverter.ToInt32(data, position);
                    position += 4;
                    if (chunk == 0) return value.ToArray();
                    value.Write(data, position, chunk);
                    position += chunk;
                }
            }
        }

        /// <summary>Writes reply tokens. Result columns go back as bigint, float, decimal, nvarchar(max)
        /// or varbinary(max), chosen by the values SQLite holds.</summary>
        private class TokenWriter
        {
            private readonly MemoryStream buffer = new MemoryStream();
            private readonly BinaryWriter writer;

            public TokenWriter()
            {
                writer = new BinaryWriter(buffer);
            }

            public byte[] ToArray() { writer.Flush(); return buffer.ToArray(); }
            public void Byte(byte v) { writer.Write(v); }
            public void Bytes(byte[] v) { writer.Write(v); }
            public void UShort(ushort v) { writer.Write(v); }
            public void BVarChar(string v) { writer.Write((byte)v.Length); writer.Write(Encoding.Unicode.GetBytes(v)); }

            public void Done(byte token, ushort status, ushort command, long count)
            {
                writer.Write(token);
                writer.Write(status);
                writer.Write(command);
                writer.Write(count);
            }

            public void Error(int number, string message)
            {
                byte[] text = Encoding.Unicode.GetBytes(message);
                string server = "standin";
                writer.Write((byte)0xAA);
                writer.Write((ushort)(4 + 1 + 1 + 2 + text.Length + 1 + server.Length * 2 + 1 + 4));
                writer.Write(number);
                writer.Write((byte)1);
                writer.Write((byte)16);
                writer.Write((ushort)message.Length);
                writer.Write(text);
                BVarChar(server);
                writer.Write((byte)0);
                writer.Write(1);
            }

            public void ResultSet(List<string> columns, List<object[]> rows)
            {
                byte[] types = new byte[columns.Count];
                byte[] scales = new byte[columns.Count];
                // Column types come from the values, not from the declared types. An int or bit
                // column goes back as bigint, a datetime as nvarchar(max), and an all-NULL column
                // as nvarchar(max), unlike SQL Server, which reports each column's declared type.
                for (int c = 0; c < columns.Count; c++) types[c] = ColumnType(rows, c, out scales[c]);
                writer.Write((byte)0x81);
                writer.Write((ushort)columns.Count);
                for (int c = 0; c < columns.Count; c++)
                {
                    writer.Write(0);
                    writer.Write((ushort)0x0001);
                    TypeInfo(types[c], scales[c]);
                    BVarChar(columns[c]);
                }
                foreach (object[] row in rows)
                {
                    writer.Write((byte)0xD1);
                    for (int c = 0; c < columns.Count; c++) Value(types[c], row[c]);
                }
            }

            public void ReturnValue(int ordinal, SqlArgument parameter)
            {
                byte type = ValueType(parameter.Value);
                writer.Write((byte)0xAC);
                writer.Write((ushort)ordinal);
                BVarChar(parameter.Name);
                writer.Write((byte)0x01);
                writer.Write(0);
                writer.Write((ushort)0x0001);
                // An output parameter's type likewise follows its current value, not its
                // declaration, so an int comes back as bigint and a NULL as nvarchar(max).
                TypeInfo(type, parameter.Value is decimal number ? number.Scale : (byte)0);
                Value(type, parameter.Value);
            }

            private static byte ColumnType(List<object[]> rows, int column, out byte scale)
            {
                byte type = 0;
                scale = 0;
                foreach (object[] row in rows)
                {
                    if (row[column] is decimal number) scale = number.Scale;
                    byte t = ValueType(row[column]);
                    if (t == 0xE7 && row[column] is DBNull) continue;
                    if (type == 0 || t == 0xA5 || (t == 0xE7 && type != 0xA5) || (t == 0x6D && type == 0x26)) type = t;
                }
                return type == 0 ? (byte)0xE7 : type;
            }

            private static byte ValueType(object value)
            {
                if (value is long) return 0x26;
                if (value is double) return 0x6D;
                if (value is byte[]) return 0xA5;
                if (value is decimal) return 0x6C;
                return 0xE7;
            }

            private void TypeInfo(byte type, byte scale)
            {
                writer.Write(type);
                if (type == 0x6C)
                {
                    writer.Write(new byte[] { 17, 38, scale });
                    return;
                }
                if (type == 0x26 || type == 0x6D)
                {
                    writer.Write((byte)8);
                    return;
                }
                writer.Write((ushort)0xFFFF);
                if (type == 0xE7) writer.Write(Collation);
            }

            private void Value(byte type, object value)
            {
                bool isNull = value == null || value is DBNull;
                if (type == 0x6C)
                {
                    // NUMERICN: length, sign (1 positive), then the unscaled value in 16 little-endian bytes.
                    writer.Write(isNull ? (byte)0 : (byte)17);
                    if (isNull) return;
                    int[] bits = decimal.GetBits((decimal)value);
                    writer.Write((byte)(bits[3] < 0 ? 0 : 1));
                    writer.Write(bits[0]);
                    writer.Write(bits[1]);
                    writer.Write(bits[2]);
                    writer.Write(0);
                    return;
                }
                if (type == 0x26 || type == 0x6D)
                {
                    if (isNull)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)8);
                        if (type == 0x26) writer.Write(Convert.ToInt64(value));
                        else writer.Write(Convert.ToDouble(value));
                    }
                    return;
                }
                if (isNull)
                {
                    writer.Write(ulong.MaxValue);
                    return;
                }
                byte[] bytes = value as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
                writer.Write((ulong)bytes.Length);
                if (bytes.Length > 0)
                {
                    writer.Write(bytes.Length);
                    writer.Write(bytes);
                }
                writer.Write(0);
            }
        }
    }
}
