// Stand-in for SQL Server: a TDS 7.4 server on 127.0.0.1 that answers PRELOGIN, LOGIN7, SQL batches,
// RPCs (sp_executesql and the script's stored procedures) and transaction requests, with the work
// done by SQLite (one file a catalog, see Catalog).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

namespace SqlServerStandIn
{
    public class TdsServer
    {
        readonly int port;
        readonly string dataFolder;
        readonly string[] scriptFolders;
        readonly Dictionary<string, Catalog> catalogs = new Dictionary<string, Catalog>(StringComparer.OrdinalIgnoreCase);
        readonly List<TcpClient> clients = new List<TcpClient>();
        TcpListener listener;

        // Each catalog is <dataFolder>/<catalog>.db, made on first use from <catalog>.sql in one of scriptFolders.
        public TdsServer(int port, string dataFolder, params string[] scriptFolders)
        {
            this.port = port;
            this.dataFolder = dataFolder;
            this.scriptFolders = scriptFolders;
        }

        public void Start()
        {
            Directory.CreateDirectory(dataFolder);
            // Only clients on the same machine can connect, because the listener is bound to the
            // loopback address alone.
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
            lock (clients) clients.ForEach(c => c.Close());
        }

        // Ends when Stop closes the listener.
        void Accept()
        {
            try
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    client.NoDelay = true;
                    lock (clients) clients.Add(client);
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        void Serve(TcpClient client)
        {
            try
            {
                using (var session = new Session(this, client.GetStream())) session.Run();
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            finally
            {
                lock (clients) clients.Remove(client);
                client.Close();
            }
        }

        internal Catalog Catalog(string name)
        {
            lock (catalogs)
            {
                if (!catalogs.TryGetValue(name, out var c)) catalogs[name] = c = new Catalog(name, dataFolder, scriptFolders);
                return c;
            }
        }
    }

    // One client connection: its own SQLite connection to the catalog named at login.
    class Session : IDisposable
    {
        /// <summary>
        /// Encryption is always answered as not supported, so a client that requires an encrypted
        /// connection fails here, whereas SQL Server can encrypt the connection.
        /// </summary>
        static readonly byte[] PreLogin =
        {
            0, 0, 21, 0, 6,   // VERSION
            1, 0, 27, 0, 1,   // ENCRYPTION
            2, 0, 28, 0, 1,   // INSTOPT
            4, 0, 29, 0, 1,   // MARS
            0xFF,
            10, 50, 0x06, 0x40, 0, 0,
            2,                // ENCRYPT_NOT_SUP
            0,
            0,
        };

        readonly TdsServer server;
        readonly Stream stream;
        int packetSize = 4096;
        Catalog catalog;
        SqliteConnection db;
        long transaction;

        public Session(TdsServer server, Stream stream)
        {
            this.server = server;
            this.stream = stream;
        }

        public void Dispose() => db?.Dispose();

        // Ends when the client closes the connection.
        public void Run()
        {
            while (Read(out byte type, out byte[] message))
            {
                var r = new BinaryReader(new MemoryStream(message));
                var w = new Tds();
                switch (type)
                {
                    case 0x12:
                        Send(PreLogin);
                        continue;
                    case 0x10:
                        Login(message, w);
                        break;
                    case 0x01:
                        r.BaseStream.Position = r.ReadInt32();   // ALL_HEADERS
                        Exec(w, () => catalog.Run(db, Encoding.Unicode.GetString(message, (int)r.BaseStream.Position, message.Length - (int)r.BaseStream.Position), null, w));
                        break;
                    case 0x03:
                        r.BaseStream.Position = r.ReadInt32();
                        w.Rpc = true;
                        Exec(w, () => Rpc(r, w));
                        break;
                    case 0x0E:
                        r.BaseStream.Position = r.ReadInt32();
                        Exec(w, () => Transaction(r.ReadUInt16(), w));
                        break;
                    case 0x06:
                        // Each request is answered in full before the next message is read, so an
                        // attention only gets its acknowledging DONE; no running statement is
                        // cancelled as it would be in SQL Server.
                        w.Done(0x20, 0, 0);   // attention acknowledged
                        break;
                    default:
                        Exec(w, () => throw new NotSupportedException("TDS message type " + type));
                        break;
                }
                Send(w.ToArray());
            }
        }

        void Login(byte[] m, Tds w)
        {
            // Only the database name and the packet size are taken from LOGIN7. The user name and
            // password are never checked, unlike SQL Server, which rejects a login it cannot
            // authenticate.
            string Text(int at) => Encoding.Unicode.GetString(m, BitConverter.ToUInt16(m, at), 2 * BitConverter.ToUInt16(m, at + 2));
            string name = Text(68);
            try
            {
                catalog = server.Catalog(name);
                db = catalog.Open();
            }
            catch (Exception e)
            {
                w.Fail(e.Message);
                w.Done(Tds.Error, 0, 0);
                return;
            }
            int size = BitConverter.ToInt32(m, 8);
            w.EnvChange(1, name, "master");
            w.EnvChange(7, Tds.Collation, new byte[0]);
            w.LoginAck();
            w.EnvChange(4, size.ToString(CultureInfo.InvariantCulture), packetSize.ToString(CultureInfo.InvariantCulture));
            w.Done(0, 0, 0);
            packetSize = size;
        }

        // An error goes back as ERROR and a DONE with the error bit, so the client throws SqlException.
        static void Exec(Tds w, Action run)
        {
            try
            {
                run();
                w.Done(0, 0, 0, true);
            }
            catch (Exception e)
            {
                w.Fail(e.Message);
                w.Done(Tds.Error, 0, 0, true);
            }
        }

        void Rpc(BinaryReader r, Tds w)
        {
            int length = r.ReadUInt16();
            string proc = length == 0xFFFF ? (r.ReadUInt16() == 10 ? "sp_executesql" : "") : Chars(r, length);
            r.ReadUInt16();   // option flags
            var values = new List<KeyValuePair<string, object>>();
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                string name = Chars(r, r.ReadByte()).ToLowerInvariant();
                r.ReadByte();   // status flags
                values.Add(new KeyValuePair<string, object>(name, Value(r)));
            }
            // The @params declaration in the second parameter is skipped, so each value keeps the
            // type its TDS encoding gives it, not the declared T-SQL type SQL Server would convert
            // it to. For other procedures only the last dotted part of the name is used, so schema
            // and database prefixes are ignored.
            if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                catalog.Run(db, (string)values[0].Value, values.Skip(2).ToDictionary(v => v.Key, v => v.Value), w);
            else
                catalog.Call(db, proc.Split('.').Last().Trim('[', ']'), values.ToDictionary(v => v.Key, v => v.Value), w);
        }

        // Begin (5), commit (7), rollback (8), each answered with its ENVCHANGE.
        void Transaction(int request, Tds w)
        {
            string sql = request == 5 ? "BEGIN IMMEDIATE" : request == 7 ? "COMMIT" : request == 8 ? "ROLLBACK"
                : throw new NotSupportedException("Transaction request " + request);
            using (var cmd = db.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
            if (request == 5) w.EnvChange(8, BitConverter.GetBytes(++transaction), new byte[0]);
            else w.EnvChange((byte)(request + 2), new byte[0], BitConverter.GetBytes(transaction));
        }

        static string Chars(BinaryReader r, int count) => Encoding.Unicode.GetString(r.ReadBytes(2 * count));

        static long Little(byte[] x, int from, int count)
        {
            long v = 0;
            for (int i = from + count - 1; i >= from; i--) v = v << 8 | x[i];
            return v;
        }

        // A parameter (TYPE_INFO and value) as SQLite stores it: long, double, string, byte[] or DBNull.
        static object Value(BinaryReader r)
        {
            byte type = r.ReadByte();
            int n;
            switch (type)
            {
                case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:   // INTN BITN FLTN MONEYN DATETIMN GUID
                    r.ReadByte();
                    n = r.ReadByte();
                    if (n == 0) return DBNull.Value;
                    if (type == 0x26) return n == 1 ? r.ReadByte() : n == 2 ? r.ReadInt16() : n == 4 ? r.ReadInt32() : r.ReadInt64();
                    if (type == 0x68) return (long)r.ReadByte();
                    if (type == 0x6D) return n == 4 ? r.ReadSingle() : r.ReadDouble();
                    // Money values here, and decimal ones further down, become double, so digits
                    // beyond about 15 significant places are lost, unlike SQL Server, which keeps
                    // them exact.
                    if (type == 0x6E) return (n == 4 ? r.ReadInt32() : (long)r.ReadInt32() << 32 | r.ReadUInt32()) / 10000.0;
                    if (type == 0x24) return new Guid(r.ReadBytes(16)).ToString();
                    return n == 4 ? Tds.Date(Tds.Epoch.AddDays(r.ReadUInt16()).AddMinutes(r.ReadUInt16()))
                        : Tds.Date(Tds.Epoch.AddDays(r.ReadInt32()).AddMilliseconds(Math.Round(r.ReadUInt32() * 10 / 3.0)));
                case 0x6A: case 0x6C:   // DECIMALN NUMERICN
                    r.ReadBytes(2);
                    byte scale = r.ReadByte();
                    n = r.ReadByte();
                    if (n == 0) return DBNull.Value;
                    bool positive = r.ReadByte() == 1;
                    var ints = new int[4];
                    for (int i = 0; i < (n - 1) / 4; i++) ints[i] = r.ReadInt32();
                    return (double)new decimal(ints[0], ints[1], ints[2], !positive, scale);
                case 0x28:   // DATEN
                    n = r.ReadByte();
                    return n == 0 ? (object)DBNull.Value : Tds.Date(DateTime.MinValue.AddDays(Little(r.ReadBytes(3), 0, 3)));
                case 0x2A:   // DATETIME2N
                    int digits = r.ReadByte();
                    n = r.ReadByte();
                    if (n == 0) return DBNull.Value;
                    byte[] x = r.ReadBytes(n);
                    long ticks = Little(x, 0, n - 3) * (long)Math.Pow(10, 7 - digits);
                    return Tds.Date(DateTime.MinValue.AddDays(Little(x, n - 3, 3)).AddTicks(ticks));
                case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:   // NVARCHAR NCHAR VARCHAR CHAR VARBINARY BINARY
                    int max = r.ReadUInt16();
                    byte[] collation = type == 0xA5 || type == 0xAD ? null : r.ReadBytes(5);
                    return Text(type, collation, max == 0xFFFF ? Plp(r) : (n = r.ReadUInt16()) == 0xFFFF ? null : r.ReadBytes(n));
                case 0x63: case 0x23: case 0x22:   // NTEXT TEXT IMAGE
                    r.ReadInt32();
                    collation = type == 0x22 ? null : r.ReadBytes(5);
                    n = r.ReadInt32();
                    return Text(type, collation, n < 0 ? null : r.ReadBytes(n));
                default:
                    throw new NotSupportedException("Parameter type 0x" + type.ToString("X2"));
            }
        }

        static object Text(byte type, byte[] collation, byte[] data)
        {
            if (data == null) return DBNull.Value;
            if (collation == null) return data;
            if (type == 0xE7 || type == 0xEF || type == 0x63) return Encoding.Unicode.GetString(data);
            int lcid = collation[0] | collation[1] << 8 | (collation[2] & 0x0F) << 16;
            return Encoding.GetEncoding(new CultureInfo(lcid).TextInfo.ANSICodePage).GetString(data);
        }

        static byte[] Plp(BinaryReader r)
        {
            if (r.ReadUInt64() == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            for (int n = r.ReadInt32(); n > 0; n = r.ReadInt32()) ms.Write(r.ReadBytes(n), 0, n);
            return ms.ToArray();
        }

        // A message: packets up to the one with the end-of-message status bit.
        bool Read(out byte type, out byte[] message)
        {
            var ms = new MemoryStream();
            byte[] head;
            type = 0;
            message = null;
            do
            {
                head = Exactly(8);
                byte[] body = head == null ? null : Exactly((head[2] << 8 | head[3]) - 8);
                if (body == null) return false;
                type = head[0];
                ms.Write(body, 0, body.Length);
            } while ((head[1] & 1) == 0);
            message = ms.ToArray();
            return true;
        }

        byte[] Exactly(int count)
        {
            var buffer = new byte[count];
            for (int got = 0, n; got < count; got += n)
                if ((n = stream.Read(buffer, got, count - got)) == 0) return null;
            return buffer;
        }

        void Send(byte[] data)
        {
            int max = packetSize - 8;
            byte id = 1;
            for (int at = 0; at < data.Length; at += max)
            {
                int n = Math.Min(max, data.Length - at);
                var packet = new byte[n + 8];
                packet[0] = 4;
                packet[1] = (byte)(at + n == data.Length ? 1 : 0);
                packet[2] = (byte)((n + 8) >> 8);
                packet[3] = (byte)(n + 8);
                // Every connection reports the same SPID in its packet headers, where SQL Server
                // puts each session's own id there.
                packet[5] = 51;   // SPID
                packet[6] = id++;
                Buffer.BlockCopy(data, at, packet, 8, n);
                stream.Write(packet, 0, packet.Length);
            }
        }
    }
}
