// Stand-in for SQL Server, which cannot run here: a small TDS 7.4 server that speaks only the part of the
// protocol that System.Data.SqlClient uses for src/Functions.cs (PRELOGIN without encryption, LOGIN7,
// SQLBatch, RPC and sp_executesql) and hands every statement and procedure call on to PostgreSQL, where
// db/dorvofen.sql holds the tables and the procedures. Settings: TDS_PORT (default 1433) and PG_CONNECTION.
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

// Accepts connections on the loopback address only and serves each one on its own pool task with
// its own Session, which opens one PostgreSQL connection for the life of that client connection.
// Every statement and procedure call from the client runs on that one connection.
var port = int.Parse(Environment.GetEnvironmentVariable("TDS_PORT") ?? "1433");
var source = NpgsqlDataSource.Create(Environment.GetEnvironmentVariable("PG_CONNECTION") ?? "Host=127.0.0.1;Database=dorvofen;Username=postgres");
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
Console.WriteLine("listening on 127.0.0.1:" + port);
while (true)
{
    var client = await listener.AcceptTcpClientAsync();
    _ = Task.Run(() => new Session(client, source).Run());
}

class Session
{
    const int PacketSize = 4096;
    const ushort DoneMore = 0x01, DoneError = 0x02, DoneCount = 0x10, DoneAttention = 0x20;
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    // A number directly followed by a letter is two tokens to SQL Server but an error to PostgreSQL.
    static readonly Regex NumberThenWord = new Regex(@"'(?:[^']|'')*'|\b(\d+)(?=[A-Za-z_])");
    static readonly Regex ParameterName = new Regex(@"'(?:[^']|'')*'|@(\w+)");

    readonly TcpClient client;
    readonly NetworkStream stream;
    readonly NpgsqlDataSource source;
    NpgsqlConnection pg;
    byte packetId;

    public Session(TcpClient client, NpgsqlDataSource source)
    {
        this.client = client;
        this.source = source;
        stream = client.GetStream();
    }

    public void Run()
    {
        try
        {
            using (client)
            using (pg = source.OpenConnection())
            {
                while (ReadMessage(out var type, out var message))
                {
                    // Message types not matched below, such as a transaction manager request, get
                    // no reply at all, so a client that sends one waits forever, whereas SQL
                    // Server answers them.
                    if (type == 0x12)
                        Send(PreLoginReply());
                    else if (type == 0x10)
                        Send(LoginReply());
                    else if (type == 0x01)
                        Send(Execute(SeparateNumbers(Encoding.Unicode.GetString(message, Headers(message), message.Length - Headers(message))), new List<object>(), false));
                    else if (type == 0x03)
                        Send(Rpc(message));
                    else if (type == 0x06)
                        Send(Tokens(w => Done(w, 0xFD, DoneAttention, 0)));
                }
            }
        }
        catch (Exception e) when (e is IOException || e is SocketException)
        {
        }
        catch (Exception e)
        {
            Console.Error.WriteLine(e);
        }
    }

    // A message is one or more packets; the last has the end-of-message bit. Other status bits,
    // such as a pooled connection's reset flag, need nothing here.
    bool ReadMessage(out byte type, out byte[] message)
    {
        var body = new MemoryStream();
        var header = new byte[8];
        type = 0;
        message = null;
        do
        {
            if (!ReadExactly(header))
                return false;
            type = header[0];
            var data = new byte[(header[2] << 8 | header[3]) - 8];
            if (!ReadExactly(data))
                return false;
            body.Write(data);
        } while ((header[1] & 0x01) == 0);
        message = body.ToArray();
        return true;
    }

    bool ReadExactly(byte[] buffer)
    {
        for (int read = 0, n; read < buffer.Length; read += n)
            if ((n = stream.Read(buffer, read, buffer.Length - read)) == 0)
                return false;
        return true;
    }

    void Send(byte[] data)
    {
        var offset = 0;
        do
        {
            var length = Math.Min(PacketSize - 8, data.Length - offset);
            var last = offset + length == data.Length;
            var header = new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, ++packetId, 0 };
            stream.Write(header);
            stream.Write(data, offset, length);
            offset += length;
        } while (offset < data.Length);
    }

    static string SeparateNumbers(string sql)
    {
        return NumberThenWord.Replace(sql, m => m.Groups[1].Success ? m.Value + " " : m.Value);
    }

    static int Headers(byte[] message)
    {
        return BitConverter.ToInt32(message, 0);
    }

    static byte[] PreLoginReply()
    {
        // VERSION, ENCRYPTION (2: not supported, so LOGIN7 comes in clear), INSTOPT, MARS; then their data.
        return new byte[] { 0x00, 0, 21, 0, 6, 0x01, 0, 27, 0, 1, 0x02, 0, 28, 0, 1, 0x04, 0, 29, 0, 1, 0xFF,
            15, 0, 0x07, 0xD0, 0, 0, 0x02, 0x00, 0x00 };
    }

    /// <summary>
    /// The LOGIN7 message is never read, so any user name and password is accepted, unlike SQL
    /// Server, which checks the credentials and answers a bad login with an error.
    /// </summary>
    static byte[] LoginReply()
    {
        return Tokens(w =>
        {
            Token(w, 0xAD, t =>
            {
                t.Write((byte)1);
                t.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
                BVarChar(t, "SqlServer stand-in");
                t.Write(new byte[] { 15, 0, 0x07, 0xD0 });
            });
            Token(w, 0xE3, t =>
            {
                t.Write((byte)7);
                t.Write((byte)Collation.Length);
                t.Write(Collation);
                t.Write((byte)0);
            });
            Token(w, 0xE3, t =>
            {
                t.Write((byte)4);
                BVarChar(t, PacketSize.ToString());
                BVarChar(t, PacketSize.ToString());
            });
            Done(w, 0xFD, 0, 0);
        });
    }

    byte[] Rpc(byte[] message)
    {
        var r = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
        r.BaseStream.Position = Headers(message);
        var nameLength = r.ReadUInt16();
        // Only procedure id 10 is recognised by number. Any other id becomes the name "?", which
        // then fails in PostgreSQL, whereas SQL Server runs its other well-known procedures by id
        // as well.
        var name = nameLength == 0xFFFF ? (r.ReadUInt16() == 10 ? "sp_executesql" : "?") : new string(r.ReadChars(nameLength));
        r.ReadUInt16();
        var names = new List<string>();
        var values = new List<object>();
        try
        {
            while (r.BaseStream.Position < message.Length)
            {
                var parameter = new string(r.ReadChars(r.ReadByte())).TrimStart('@');
                var isDefault = (r.ReadByte() & 0x02) != 0;
                var value = ReadValue(r);
                if (!isDefault)
                {
                    names.Add(parameter.ToLowerInvariant());
                    values.Add(value);
                }
            }
        }
        catch (NotSupportedException e)
        {
            return Tokens(w => Error(w, 0xFE, e.Message));
        }
        if (!name.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
        {
            var arguments = names.Select((n, i) => n + " => $" + (i + 1));
            return Execute("SELECT * FROM " + name + "(" + string.Join(", ", arguments) + ")", values, true);
        }
        var statement = SeparateNumbers((string)values[0]);
        var used = new List<object>();
        statement = ParameterName.Replace(statement, m =>
        {
            if (!m.Groups[1].Success)
                return m.Value;
            var index = names.IndexOf(m.Groups[1].Value.ToLowerInvariant(), 2);
            if (index < 0)
                return m.Value;
            used.Add(values[index]);
            return "$" + used.Count;
        });
        return Execute(statement, used, true);
    }

    // A parameter's TYPE_INFO and value, as text for PostgreSQL to convert, or DBNull.
    static object ReadValue(BinaryReader r)
    {
        var type = r.ReadByte();
        if (type == 0xE7 || type == 0xEF)
        {
            var maxLength = r.ReadUInt16();
            r.ReadBytes(5);
            if (maxLength != 0xFFFF)
            {
                var length = r.ReadUInt16();
                return length == 0xFFFF ? DBNull.Value : Encoding.Unicode.GetString(r.ReadBytes(length));
            }
            if (r.ReadUInt64() == ulong.MaxValue)
                return DBNull.Value;
            var text = new MemoryStream();
            for (var chunk = r.ReadUInt32(); chunk != 0; chunk = r.ReadUInt32())
                text.Write(r.ReadBytes((int)chunk));
            return Encoding.Unicode.GetString(text.ToArray());
        }
        // Parameters of any type other than the character, integer, bit, float and datetime forms
        // read below end the whole call with an error, where SQL Server would accept them.
        if (type != 0x26 && type != 0x68 && type != 0x6D && type != 0x6F)
            throw new NotSupportedException("parameter type 0x" + type.ToString("X2") + " is not supported");
        r.ReadByte();
        var size = r.ReadByte();
        if (size == 0)
            return DBNull.Value;
        var data = r.ReadBytes(size);
        if (type == 0x68)
            return data[0] != 0 ? "1" : "0";
        if (type == 0x6D)
            return (size == 4 ? BitConverter.ToSingle(data) : BitConverter.ToDouble(data)).ToString("R", CultureInfo.InvariantCulture);
        if (type == 0x6F)
        {
            var date = size == 4
                ? new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(data, 0)).AddMinutes(BitConverter.ToUInt16(data, 2))
                : new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(data, 0)).AddMilliseconds(Math.Round(BitConverter.ToUInt32(data, 4) / 0.3));
            return date.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
        }
        var number = size == 1 ? data[0] : size == 2 ? BitConverter.ToInt16(data) : size == 4 ? BitConverter.ToInt32(data) : BitConverter.ToInt64(data);
        return number.ToString(CultureInfo.InvariantCulture);
    }

    // Runs SQL on PostgreSQL and answers with its result sets, or with its error as an ERROR token.
    byte[] Execute(string sql, List<object> values, bool rpc)
    {
        try
        {
            using (var cmd = new NpgsqlCommand(sql, pg))
            {
                foreach (var value in values)
                    cmd.Parameters.Add(new NpgsqlParameter { Value = value, NpgsqlDbType = NpgsqlDbType.Unknown });
                using (var reader = cmd.ExecuteReader())
                {
                    return Tokens(w =>
                    {
                        do
                        {
                            long count = 0;
                            if (reader.FieldCount > 0 && !(reader.FieldCount == 1 && reader.GetDataTypeName(0) == "void"))
                            {
                                var kinds = Columns(w, reader);
                                while (reader.Read())
                                {
                                    w.Write((byte)0xD1);
                                    for (var i = 0; i < kinds.Length; i++)
                                        Value(w, kinds[i], reader.GetValue(i));
                                    count++;
                                }
                            }
                            else
                            {
                                while (reader.Read())
                                {
                                }
                                count = Math.Max(reader.RecordsAffected, 0);
                            }
                            Done(w, (byte)(rpc ? 0xFF : 0xFD), DoneMore | DoneCount, count);
                        } while (reader.NextResult());
                        Done(w, (byte)(rpc ? 0xFE : 0xFD), 0, 0);
                    });
                }
            }
        }
        catch (Exception e)
        {
            return Tokens(w => Error(w, (byte)(rpc ? 0xFE : 0xFD), e.Message));
        }
    }

    static Type[] Columns(BinaryWriter w, NpgsqlDataReader reader)
    {
        var kinds = new Type[reader.FieldCount];
        w.Write((byte)0x81);
        w.Write((ushort)kinds.Length);
        for (var i = 0; i < kinds.Length; i++)
        {
            var kind = reader.GetFieldType(i);
            // A PostgreSQL numeric or real column goes out as an 8-byte float. Every type without
            // a branch here, including uuid, goes out as nvarchar(max), and every column is
            // flagged nullable. SQL Server would describe a decimal column as decimal and report
            // each column's real nullability and length.
            kinds[i] = kind == typeof(float) || kind == typeof(decimal) ? typeof(double) : kind;
            w.Write(0u);
            w.Write((ushort)0x0001);
            if (kinds[i] == typeof(short) || kinds[i] == typeof(int) || kinds[i] == typeof(long))
                w.Write(new byte[] { 0x26, (byte)(kinds[i] == typeof(short) ? 2 : kinds[i] == typeof(int) ? 4 : 8) });
            else if (kinds[i] == typeof(bool))
                w.Write(new byte[] { 0x68, 1 });
            else if (kinds[i] == typeof(double))
                w.Write(new byte[] { 0x6D, 8 });
            else if (kinds[i] == typeof(DateTime))
                w.Write(new byte[] { 0x6F, 8 });
            else
            {
                kinds[i] = typeof(string);
                w.Write((byte)0xE7);
                w.Write((ushort)0xFFFF);
                w.Write(Collation);
            }
            BVarChar(w, reader.GetName(i));
        }
        return kinds;
    }

    static void Value(BinaryWriter w, Type kind, object value)
    {
        if (kind == typeof(string))
        {
            if (value is DBNull)
            {
                w.Write(ulong.MaxValue);
                return;
            }
            var text = Encoding.Unicode.GetBytes(Convert.ToString(value, CultureInfo.InvariantCulture));
            w.Write((ulong)text.Length);
            if (text.Length > 0)
            {
                w.Write((uint)text.Length);
                w.Write(text);
            }
            w.Write(0u);
        }
        else if (value is DBNull)
            w.Write((byte)0);
        else if (kind == typeof(short))
        {
            w.Write((byte)2);
            w.Write((short)value);
        }
        else if (kind == typeof(int))
        {
            w.Write((byte)4);
            w.Write((int)value);
        }
        else if (kind == typeof(long))
        {
            w.Write((byte)8);
            w.Write((long)value);
        }
        else if (kind == typeof(bool))
        {
            w.Write((byte)1);
            w.Write((bool)value);
        }
        else if (kind == typeof(double))
        {
            w.Write((byte)8);
            w.Write(Convert.ToDouble(value));
        }
        else
        {
            var date = (DateTime)value;
            w.Write((byte)8);
            w.Write((date.Date - new DateTime(1900, 1, 1)).Days);
            w.Write((uint)Math.Round(date.TimeOfDay.TotalMilliseconds * 0.3));
        }
    }

    static byte[] Tokens(Action<BinaryWriter> write)
    {
        var buffer = new MemoryStream();
        write(new BinaryWriter(buffer, Encoding.Unicode));
        return buffer.ToArray();
    }

    static void Token(BinaryWriter w, byte type, Action<BinaryWriter> write)
    {
        var body = Tokens(write);
        w.Write(type);
        w.Write((ushort)body.Length);
        w.Write(body);
    }

    static void Done(BinaryWriter w, byte type, ushort status, long count)
    {
        w.Write(type);
        w.Write(status);
        w.Write((ushort)0);
        w.Write(count);
    }

    static void Error(BinaryWriter w, byte done, string message)
    {
        Token(w, 0xAA, t =>
        {
            // Every error carries number 50000, state 1 and class 16 with PostgreSQL's message
            // text, whatever went wrong, unlike SQL Server, which reports the specific error
            // number and severity.
            t.Write(50000);
            t.Write((byte)1);
            t.Write((byte)16);
            t.Write((ushort)message.Length);
            t.Write(Encoding.Unicode.GetBytes(message));
            BVarChar(t, "");
            BVarChar(t, "");
            t.Write(1);
        });
        Done(w, done, DoneError, 0);
    }

    static void BVarChar(BinaryWriter w, string text)
    {
        w.Write((byte)text.Length);
        w.Write(Encoding.Unicode.GetBytes(text));
    }
}
