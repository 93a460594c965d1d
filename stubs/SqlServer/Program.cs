// Stand-in for SQL Server, no part of the Linkage data program. SQL Server can't be had on these
// machines, so this small server speaks just as much TDS 7.4 as Mono's System.Data.SqlClient
// needs for the program's calls, and runs the SQL on SQLite.
// Usage: dotnet SqlServer.dll PORT DATABASE_FILE SCHEMA_FILE (the schema runs when the file is new).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Data.Sqlite;

static class Program
{
    static SqliteConnection db;
    static readonly object dbLock = new object();
    static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };
    const int PacketSize = 4096;

    static void Main(string[] args)
    {
        bool isNew = !File.Exists(args[1]);
        db = new SqliteConnection("Data Source=" + args[1]);
        db.Open();
        if (isNew)
        {
            var cmd = db.CreateCommand();
            // Text compares without trailing spaces, as on SQL Server.
            cmd.CommandText = Regex.Replace(File.ReadAllText(args[2]), @"\b(n?varchar\(\w+\))", "$1 COLLATE RTRIM", RegexOptions.IgnoreCase);
            cmd.ExecuteNonQuery();
        }
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + args[0]);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    static void Serve(TcpClient client)
    {
        using (client)
        {
            NetworkStream stream = client.GetStream();
            try
            {
                byte type;
                byte[] message;
                while ((message = ReadMessage(stream, out type)) != null)
                {
                    var w = new BinaryWriter(new MemoryStream());
                    switch (type)
                    {
                        case 0x12: PreLogin(w); break;
                        case 0x10: Login(w); break;
                        case 0x01: Batch(w, message); break;
                        case 0x03: Rpc(w, message); break;
                        case 0x06: Done(w, 0xFD, 0x20, 0, 0); break;
                        // Any other message type, such as a transaction manager request, gets an
                        // error and a DONE. A client transaction therefore cannot begin here,
                        // although it can on SQL Server.
                        default: Error(w, "TDS message type " + type + " is not supported"); Done(w, 0xFD, 0x02, 0, 0); break;
                    }
                    Send(stream, ((MemoryStream)w.BaseStream).ToArray());
                }
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>Reads the packets of one message up to the one marked end of message.</summary>
    static byte[] ReadMessage(Stream stream, out byte type)
    {
        var message = new MemoryStream();
        type = 0;
        while (true)
        {
            byte[] header = ReadExactly(stream, 8);
            if (header == null)
            {
                return null;
            }
            type = header[0];
            message.Write(ReadExactly(stream, (header[2] << 8 | header[3]) - 8));
            if ((header[1] & 0x01) != 0)
            {
                return message.ToArray();
            }
        }
    }

    static byte[] ReadExactly(Stream stream, int count)
    {
        var buffer = new byte[count];
        for (int read = 0, n; read < count; read += n)
        {
            if ((n = stream.Read(buffer, read, count - read)) == 0)
            {
                return null;
            }
        }
        return buffer;
    }

    /// <summary>Sends a reply as tabular result packets.</summary>
    static void Send(Stream stream, byte[] data)
    {
        int offset = 0;
        byte id = 1;
        do
        {
            int length = Math.Min(PacketSize - 8, data.Length - offset);
            bool last = offset + length == data.Length;
            stream.Write(new byte[] { 0x04, (byte)(last ? 1 : 0), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, id++, 0 });
            stream.Write(data, offset, length);
            offset += length;
        }
        while (offset < data.Length);
    }

    /// <summary>Answers that encryption is not supported, so the connection stays in clear text.</summary>
    static void PreLogin(BinaryWriter w)
    {
        // Options: VERSION (6 bytes), ENCRYPTION = NOT_SUP, INSTOPT, THREADID, MARS off.
        byte[] data = { 16, 0, 0, 0, 0, 0, 0x02, 0x00, 0, 0, 0, 0, 0x00 };
        int[][] options = { new[] { 0, 0, 6 }, new[] { 1, 6, 1 }, new[] { 2, 7, 1 }, new[] { 3, 8, 4 }, new[] { 4, 12, 1 } };
        int start = options.Length * 5 + 1;
        foreach (int[] option in options)
        {
            w.Write((byte)option[0]);
            w.Write(BigEndian(start + option[1]));
            w.Write(BigEndian(option[2]));
        }
        w.Write((byte)0xFF);
        w.Write(data);
    }

    /// <summary>
    /// Accepts every login without reading the login message, so user, password and database are
    /// never checked. SQL Server refuses wrong credentials.
    /// </summary>
    static void Login(BinaryWriter w)
    {
        EnvChange(w, 1, BVarChar("Linkage"), BVarChar("master"));
        EnvChange(w, 7, BVarByte(Collation), BVarByte(new byte[0]));
        var ack = new BinaryWriter(new MemoryStream());
        ack.Write((byte)1);
        ack.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        ack.Write(BVarChar("SQL Server stand-in"));
        ack.Write(new byte[] { 16, 0, 0, 0 });
        Token(w, 0xAD, ack);
        Done(w, 0xFD, 0, 0, 0);
    }

    static void Batch(BinaryWriter w, byte[] message)
    {
        int headers = BitConverter.ToInt32(message, 0);
        string sql = Encoding.Unicode.GetString(message, headers, message.Length - headers);
        Execute(w, sql, new List<KeyValuePair<string, object>>(), 0xFD);
    }

    /// <summary>
    /// sp_executesql (10) carries the statement, its declarations and the values; sp_prepexec (13)
    /// carries the handle to return first. Other procedures are acknowledged.
    /// </summary>
    static void Rpc(BinaryWriter w, byte[] message)
    {
        var r = new BinaryReader(new MemoryStream(message));
        r.BaseStream.Position = r.ReadInt32();
        int procId = r.ReadUInt16();
        if (procId != 0xFFFF)
        {
            r.ReadBytes(procId * 2);
            procId = 0;
        }
        else
        {
            procId = r.ReadUInt16();
        }
        r.ReadUInt16();
        var parameters = new List<KeyValuePair<string, object>>();
        while (r.BaseStream.Position < r.BaseStream.Length)
        {
            string name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
            r.ReadByte();
            parameters.Add(new KeyValuePair<string, object>(name, ReadValue(r)));
        }
        int first = procId == 13 ? 3 : 2;
        // The prepared handle returned is always 1, while SQL Server gives out distinct handles.
        if (procId == 13)
        {
            var value = new BinaryWriter(new MemoryStream());
            value.Write((ushort)0);
            value.Write(BVarChar(parameters[0].Key));
            value.Write((byte)1);
            value.Write(0);
            value.Write((ushort)0);
            value.Write(new byte[] { 0x26, 4, 4 });
            value.Write(1);
            w.Write((byte)0xAC);
            w.Write(((MemoryStream)value.BaseStream).ToArray());
        }
        // Procedures other than sp_executesql and sp_prepexec run nothing and still report
        // success. A named procedure, sp_prepare or sp_execute therefore does no work here, unlike
        // on SQL Server.
        if (procId == 10 || procId == 13)
        {
            string sql = (string)parameters[procId == 13 ? 2 : 0].Value;
            Execute(w, sql, parameters.GetRange(first, parameters.Count - first), 0xFF);
        }
        w.Write((byte)0x79);
        w.Write(0);
        Done(w, 0xFE, 0, 0, 0);
    }

    /// <summary>Reads one parameter's TYPE_INFO and value: int, datetime, nvarchar, text or ntext.</summary>
    static object ReadValue(BinaryReader r)
    {
        byte type = r.ReadByte();
        switch (type)
        {
            case 0x26:
            case 0x6F:
                r.ReadByte();
                int length = r.ReadByte();
                if (length == 0)
                {
                    return null;
                }
                if (type == 0x6F)
                {
                    return new DateTime(1900, 1, 1).AddDays(r.ReadInt32()).AddMilliseconds(r.ReadUInt32() * 10 / 3.0);
                }
                return length == 1 ? r.ReadByte() : length == 2 ? r.ReadInt16() : length == 4 ? r.ReadInt32() : r.ReadInt64();
            case 0xE7:
                r.ReadBytes(7);
                int size = r.ReadUInt16();
                return size == 0xFFFF ? null : Encoding.Unicode.GetString(r.ReadBytes(size));
            case 0x63:
            case 0x23:
                r.ReadBytes(9);
                int textLength = r.ReadInt32();
                return textLength == -1 ? null : (type == 0x63 ? Encoding.Unicode : Encoding.Latin1).GetString(r.ReadBytes(textLength));
            default:
                throw new NotSupportedException("parameter type 0x" + type.ToString("X2"));
        }
    }

    /// <summary>
    /// Runs the SQL on SQLite and writes each result set, then the closing DONE with the affected
    /// row count, or an ERROR token when SQLite refuses the statement.
    /// </summary>
    static void Execute(BinaryWriter w, string sql, List<KeyValuePair<string, object>> parameters, byte done)
    {
        int more = done == 0xFF ? 0x01 : 0;
        // Only TOP, ISNULL and SCOPE_IDENTITY are rewritten. Any other T-SQL reaches SQLite as
        // written, so a statement SQL Server accepts may fail here.
        sql = Regex.Replace(sql, @"^(\s*SELECT\s+)TOP\s+(\d+)\s+(.*)$", "$1$3 LIMIT $2", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        sql = Regex.Replace(sql, @"\bISNULL\(([^()]*)\)", "IFNULL($1) COLLATE RTRIM", RegexOptions.IgnoreCase);
        sql = Regex.Replace(sql, @"\bSCOPE_IDENTITY\(\)", "last_insert_rowid()", RegexOptions.IgnoreCase);
        // One lock runs the statements of all connections one at a time.
        lock (dbLock)
        {
            try
            {
                var cmd = db.CreateCommand();
                cmd.CommandText = sql;
                foreach (var parameter in parameters)
                {
                    object value = parameter.Value is DateTime time ? time.ToString("yyyy-MM-dd HH:mm:ss.fff") : parameter.Value;
                    cmd.Parameters.AddWithValue(parameter.Key, value ?? DBNull.Value);
                }
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    do
                    {
                        if (reader.FieldCount > 0)
                        {
                            ResultSet(w, reader, done);
                        }
                    }
                    while (reader.NextResult());
                    int count = reader.RecordsAffected;
                    Done(w, done, (ushort)((count >= 0 ? 0x10 : 0) | more), 0xC3, Math.Max(count, 0));
                }
            }
            catch (SqliteException ex)
            {
                // A unique key clash is reported in SQL Server's words, which the program matches.
                Error(w, ex.SqliteExtendedErrorCode == 2067 ? "Violation of UNIQUE KEY constraint. " + ex.Message : ex.Message);
                Done(w, done, (ushort)(0x02 | more), 0, 0);
            }
        }
    }

    /// <summary>Writes COLMETADATA, the rows and a DONE: bigint or nvarchar columns.</summary>
    static void ResultSet(BinaryWriter w, SqliteDataReader reader, byte done)
    {
        var rows = new List<object[]>();
        while (reader.Read())
        {
            var row = new object[reader.FieldCount];
            reader.GetValues(row);
            rows.Add(row);
        }
        var types = new byte[reader.FieldCount];
        w.Write((byte)0x81);
        w.Write((ushort)reader.FieldCount);
        // A column is sent as bigint when every value is an integer or null, and as nvarchar
        // otherwise. A date, decimal or float column therefore reads as text, whereas SQL Server
        // keeps the declared type.
        for (int i = 0; i < reader.FieldCount; i++)
        {
            types[i] = 0x26;
            foreach (object[] row in rows)
            {
                if (!(row[i] is long) && row[i] != DBNull.Value)
                {
                    types[i] = 0xE7;
                    break;
                }
            }
            w.Write(0);
            w.Write((ushort)1);
            w.Write(types[i]);
            if (types[i] == 0xE7)
            {
                w.Write((ushort)8000);
                w.Write(Collation);
            }
            else
            {
                w.Write((byte)8);
            }
            w.Write(BVarChar(reader.GetName(i)));
        }
        foreach (object[] row in rows)
        {
            w.Write((byte)0xD1);
            for (int i = 0; i < row.Length; i++)
            {
                if (types[i] == 0xE7)
                {
                    byte[] text = row[i] == DBNull.Value ? null : Encoding.Unicode.GetBytes(Convert.ToString(row[i], System.Globalization.CultureInfo.InvariantCulture));
                    w.Write((ushort)(text == null ? 0xFFFF : text.Length));
                    w.Write(text ?? new byte[0]);
                }
                else if (row[i] == DBNull.Value)
                {
                    w.Write((byte)0);
                }
                else
                {
                    w.Write((byte)8);
                    w.Write((long)row[i]);
                }
            }
        }
        Done(w, done, 0x11, 0xC1, rows.Count);
    }

    static void Error(BinaryWriter w, string text)
    {
        var error = new BinaryWriter(new MemoryStream());
        // Every error goes out as number 50000, state 1 and class 16, while SQL Server sends the
        // number of the actual error. Only the message text varies here.
        error.Write(50000);
        error.Write((byte)1);
        error.Write((byte)16);
        error.Write((ushort)text.Length);
        error.Write(Encoding.Unicode.GetBytes(text));
        error.Write(BVarChar("SQL Server stand-in"));
        error.Write(BVarChar(""));
        error.Write(1);
        Token(w, 0xAA, error);
    }

    static void Done(BinaryWriter w, byte token, ushort status, ushort command, long count)
    {
        w.Write(token);
        w.Write(status);
        w.Write(command);
        w.Write(count);
    }

    static void EnvChange(BinaryWriter w, byte type, byte[] newValue, byte[] oldValue)
    {
        var change = new BinaryWriter(new MemoryStream());
        change.Write(type);
        change.Write(newValue);
        change.Write(oldValue);
        Token(w, 0xE3, change);
    }

    /// <summary>Writes a token with a USHORT length in front of its data.</summary>
    static void Token(BinaryWriter w, byte token, BinaryWriter data)
    {
        byte[] bytes = ((MemoryStream)data.BaseStream).ToArray();
        w.Write(token);
        w.Write((ushort)bytes.Length);
        w.Write(bytes);
    }

    static byte[] BVarChar(string text)
    {
        var bytes = new byte[1 + text.Length * 2];
        bytes[0] = (byte)text.Length;
        Encoding.Unicode.GetBytes(text, 0, text.Length, bytes, 1);
        return bytes;
    }

    static byte[] BVarByte(byte[] data)
    {
        var bytes = new byte[1 + data.Length];
        bytes[0] = (byte)data.Length;
        data.CopyTo(bytes, 1);
        return bytes;
    }

    static byte[] BigEndian(int value)
    {
        return new[] { (byte)(value >> 8), (byte)value };
    }
}
