// Stand-in for SQL Server, for the tests and the example only. It listens on 127.0.0.1:1433, speaks the
// part of TDS 7.4 that System.Data.SqlClient uses for login and stored-procedure calls (RPC), and runs each
// call as a stored procedure on MariaDB through MySqlConnector, with the parameters bound by name. Result
// sets, rows changed and errors go back unchanged; it holds no data and answers nothing by itself.
using System;
using System.Data;
using System.Data.SqlTypes;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MySqlConnector;

static class Program
{
    static readonly string MariaDb = Environment.GetEnvironmentVariable("ShoppingCartMariaDb")
        ?? "Server=127.0.0.1;User ID=shop;Password=shop;Database=ShoppingCart";
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

    static void Main()
    {
        var listener = new TcpListener(IPAddress.Loopback, 1433);
        listener.Start();
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    static void Serve(TcpClient client)
    {
        using (client)
        using (var stream = client.GetStream())
        {
            try
            {
                while (true)
                {
                    var request = ReadMessage(stream, out byte type);
                    if (type == 0x12) Send(stream, new byte[] {    // PRELOGIN: VERSION, ENCRYPTION = not supported, INSTOPT, MARS
                        0, 0, 21, 0, 6, 1, 0, 27, 0, 1, 2, 0, 28, 0, 1, 4, 0, 29, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 2, 0, 0 });
                    else if (type == 0x10) Send(stream, Login());
                    else if (type == 0x03) Send(stream, Rpc(request));
                }
            }
            catch (IOException) { }
        }
    }

    /// <summary>Reads one request, which may span several packets, and returns its data.</summary>
    static byte[] ReadMessage(Stream stream, out byte type)
    {
        var data = new MemoryStream();
        var header = new byte[8];
        do
        {
            stream.ReadExactly(header);
            var part = new byte[((header[2] << 8) | header[3]) - 8];
            stream.ReadExactly(part);
            data.Write(part);
        } while ((header[1] & 1) == 0);
        type = header[0];
        return data.ToArray();
    }

    /// <summary>Sends a reply in packets of at most 4096 bytes.</summary>
    static void Send(Stream stream, byte[] data)
    {
        int at = 0;
        for (byte id = 1; ; id++)
        {
            int n = Math.Min(4088, data.Length - at);
            bool last = at + n == data.Length;
            stream.Write(new byte[] { 4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, id, 0 });
            stream.Write(data, at, n);
            at += n;
            if (last) return;
        }
    }

    static byte[] Login()
    {
        var tokens = new MemoryStream();
        var w = new BinaryWriter(tokens);
        Token(w, 0xE3, t => { t.Write((byte)7); t.Write((byte)5); t.Write(Collation); t.Write((byte)0); });
        Token(w, 0xAD, t =>
        {
            t.Write((byte)1);
            t.Write(new byte[] { 0x74, 0, 0, 4 });
            Name(t, "stand-in");
            t.Write(new byte[] { 16, 0, 0, 0 });
        });
        Done(w, 0xFD, 0, 0, 0);
        return tokens.ToArray();
    }

    static byte[] Rpc(byte[] request)
    {
        var tokens = new MemoryStream();
        var w = new BinaryWriter(tokens);
        string procedure = "";
        try
        {
            var r = new BinaryReader(new MemoryStream(request));
            r.BaseStream.Position = r.ReadInt32();
            procedure = Encoding.Unicode.GetString(r.ReadBytes(r.ReadUInt16() * 2))
                .Replace("dbo.", "").Replace("[", "").Replace("]", "");
            r.ReadUInt16();
            var command = new MySqlCommand(procedure) { CommandType = CommandType.StoredProcedure };
            while (r.BaseStream.Position < request.Length)
            {
                string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
                r.ReadByte();
                command.Parameters.AddWithValue(name, ReadValue(r));
            }
            using var cn = new MySqlConnection(MariaDb);
            cn.Open();
            command.Connection = cn;
            using var reader = command.ExecuteReader();
            do
            {
                if (reader.FieldCount > 0) WriteResult(w, reader);
            } while (reader.NextResult());
            if (reader.RecordsAffected >= 0) Done(w, 0xFF, 0x11, 0xC3, reader.RecordsAffected);
            Done(w, 0xFE, 0, 0, 0);
        }
        catch (Exception ex)
        {
            Token(w, 0xAA, t =>
            {
                // The error number is MariaDB's own, or 50000 for any other exception, and the
                // class is always 16, so numbers and severities differ from those SQL Server would
                // raise for the same failure.
                t.Write((ex as MySqlException)?.Number ?? 50000);
                t.Write((byte)1);
                t.Write((byte)16);
                t.Write((ushort)ex.Message.Length);
                t.Write(Encoding.Unicode.GetBytes(ex.Message));
                Name(t, "stand-in");
                Name(t, procedure);
                t.Write(0);
            });
            Done(w, 0xFE, 2, 0, 0);
        }
        return tokens.ToArray();
    }

    /// <summary>Reads a parameter's TYPE_INFO and value, as System.Data.SqlClient sends them.</summary>
    static object ReadValue(BinaryReader r)
    {
        byte type = r.ReadByte();
        if (type == 0xE7)
        {
            int max = r.ReadUInt16();
            r.ReadBytes(5);
            if (max != 0xFFFF)
            {
                int length = r.ReadUInt16();
                return length == 0xFFFF ? DBNull.Value : Encoding.Unicode.GetString(r.ReadBytes(length));
            }
            if (r.ReadUInt64() == ulong.MaxValue) return DBNull.Value;
            var text = new MemoryStream();
            for (int chunk; (chunk = r.ReadInt32()) > 0;) text.Write(r.ReadBytes(chunk));
            return Encoding.Unicode.GetString(text.ToArray());
        }
        r.ReadByte();
        byte precision = 0, scale = 0;
        if (type == 0x6A || type == 0x6C)
        {
            precision = r.ReadByte();
            scale = r.ReadByte();
        }
        int size = r.ReadByte();
        if (size == 0) return DBNull.Value;
        byte[] v = r.ReadBytes(size);
        switch (type)
        {
            case 0x26: return size == 1 ? v[0] : size == 2 ? BitConverter.ToInt16(v) : size == 4 ? BitConverter.ToInt32(v) : BitConverter.ToInt64(v);
            case 0x68: return v[0] != 0;
            case 0x6D: return size == 4 ? BitConverter.ToSingle(v) : BitConverter.ToDouble(v);
            case 0x6F: return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(v)).AddTicks(BitConverter.ToUInt32(v, 4) * 100000L / 3);
            case 0x6A:
            case 0x6C:
                var magnitude = new int[4];
                Buffer.BlockCopy(v, 1, magnitude, 0, size - 1);
                return new SqlDecimal(precision, scale, v[0] == 1, magnitude).Value;
        }
        // Only these parameter types are read; any other throws, and the client gets error 50000
        // back instead of a call being run.
        throw new NotSupportedException($"TDS type 0x{type:X2}");
    }

    /// <summary>Sends one result set: COLMETADATA, a ROW token for each row, then DONEINPROC.</summary>
    static void WriteResult(BinaryWriter w, MySqlDataReader reader)
    {
        var schema = reader.GetColumnSchema();
        var types = new TypeCode[reader.FieldCount];
        var scales = new byte[reader.FieldCount];
        w.Write((byte)0x81);
        w.Write((ushort)reader.FieldCount);
        for (int i = 0; i < reader.FieldCount; i++)
        {
            types[i] = Type.GetTypeCode(reader.GetFieldType(i));
            scales[i] = (byte)(schema[i].NumericScale ?? 0);
            w.Write(0);
            w.Write((ushort)1);
            switch (types[i])
            {
                case TypeCode.Boolean: w.Write(new byte[] { 0x68, 1 }); break;
                case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
                case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
                    // Every integer column is sent as an 8-byte bigint, where SQL Server describes
                    // an int column as 4 bytes.
                    types[i] = TypeCode.Int64; w.Write(new byte[] { 0x26, 8 }); break;
                // Decimals always claim precision 38, not the column's own precision as SQL Server
                // reports it.
                case TypeCode.Decimal: w.Write(new byte[] { 0x6A, 17, 38, scales[i] }); break;
                // Single values also go out as 8-byte floats, where SQL Server sends real as 4
                // bytes.
                case TypeCode.Single: case TypeCode.Double: types[i] = TypeCode.Double; w.Write(new byte[] { 0x6D, 8 }); break;
                case TypeCode.DateTime: w.Write(new byte[] { 0x6F, 8 }); break;
                // Any other type is described as nvarchar(max), whatever its declared type and
                // length.
                default: types[i] = TypeCode.String; w.Write((byte)0xE7); w.Write((ushort)0xFFFF); w.Write(Collation); break;
            }
            Name(w, reader.GetName(i));
        }
        int rows = 0;
        while (reader.Read())
        {
            rows++;
            w.Write((byte)0xD1);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                object value = reader.GetValue(i);
                if (value is DBNull)
                {
                    if (types[i] == TypeCode.String) w.Write(ulong.MaxValue);
                    else w.Write((byte)0);
                    continue;
                }
                switch (types[i])
                {
                    case TypeCode.Boolean: w.Write((byte)1); w.Write(Convert.ToBoolean(value)); break;
                    case TypeCode.Int64: w.Write((byte)8); w.Write(Convert.ToInt64(value)); break;
                    case TypeCode.Double: w.Write((byte)8); w.Write(Convert.ToDouble(value)); break;
                    case TypeCode.Decimal:
                        var d = SqlDecimal.ConvertToPrecScale(Convert.ToDecimal(value), 38, scales[i]);
                        w.Write((byte)17);
                        w.Write(d.IsPositive);
                        foreach (int part in d.Data) w.Write(part);
                        break;
                    case TypeCode.DateTime:
                        var since = Convert.ToDateTime(value) - new DateTime(1900, 1, 1);
                        w.Write((byte)8);
                        w.Write(since.Days);
                        w.Write((int)(since.Ticks % TimeSpan.TicksPerDay * 3 / 100000));
                        break;
                    default:
                        byte[] text = Encoding.Unicode.GetBytes(Convert.ToString(value));
                        w.Write((ulong)text.Length);
                        if (text.Length > 0)
                        {
                            w.Write(text.Length);
                            w.Write(text);
                        }
                        w.Write(0);
                        break;
                }
            }
        }
        Done(w, 0xFF, 0x11, 0xC1, rows);
    }

    /// <summary>Writes a token whose body starts with its length as two bytes.</summary>
    static void Token(BinaryWriter w, byte type, Action<BinaryWriter> body)
    {
        var data = new MemoryStream();
        body(new BinaryWriter(data));
        w.Write(type);
        w.Write((ushort)data.Length);
        w.Write(data.ToArray());
    }

    /// <summary>Writes a B_VARCHAR: the length in characters as one byte, then UTF-16.</summary>
    static void Name(BinaryWriter w, string name)
    {
        w.Write((byte)name.Length);
        w.Write(Encoding.Unicode.GetBytes(name));
    }

    /// <summary>Writes DONE (0xFD), DONEPROC (0xFE) or DONEINPROC (0xFF).</summary>
    static void Done(BinaryWriter w, byte token, ushort status, ushort command, long count)
    {
        w.Write(token);
        w.Write(status);
        w.Write(command);
        w.Write(count);
    }
}
