// Stand-in for SQL Server: the TDS tokens of a response (MS-TDS 7.4) and the wire types of result columns.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace SqlServerStandIn
{
    // A result column: Kind i int (Size 1/2/4/8), b bit, d decimal (Scale), f float (Size 4/8),
    // g uniqueidentifier, t datetime, s nvarchar(max), x varbinary(max).
    class Col
    {
        public string Name;
        public char Kind;
        public byte Size, Scale;

        // From a declared T-SQL type such as "int", "decimal(18,2)", "nvarchar(50)"; null for null.
        public static Col FromDecl(string decl)
        {
            if (decl == null) return null;
            string d = decl.Replace(" ", "").ToLowerInvariant(), name = d.Split('(')[0];
            switch (name)
            {
                case "bigint": return new Col { Kind = 'i', Size = 8 };
                case "int": case "integer": return new Col { Kind = 'i', Size = 4 };
                case "smallint": return new Col { Kind = 'i', Size = 2 };
                case "tinyint": return new Col { Kind = 'i', Size = 1 };
                case "bit": return new Col { Kind = 'b', Size = 1 };
                case "float": return new Col { Kind = 'f', Size = 8 };
                case "real": return new Col { Kind = 'f', Size = 4 };
                // money and smallmoney become decimal columns with scale 4, so clients read them
                // as decimal results rather than as the MONEYN type SQL Server sends.
                case "money": case "smallmoney": return new Col { Kind = 'd', Scale = 4 };
                case "decimal": case "numeric":
                    return new Col { Kind = 'd', Scale = d.Contains(",") ? byte.Parse(d.Split(',')[1].TrimEnd(')')) : (byte)0 };
                case "uniqueidentifier": return new Col { Kind = 'g', Size = 16 };
                case "datetime": case "smalldatetime": case "date": case "datetime2": return new Col { Kind = 't', Size = 8 };
                case "varbinary": case "binary": case "image": return new Col { Kind = 'x' };
                default: return new Col { Kind = 's' };
            }
        }

        // From the non-null values SQLite gave for an expression with no T-SQL type of its own.
        public static Col FromValues(List<object> values)
        {
            if (values.Count > 0 && values.All(v => v is long))
                return new Col { Kind = 'i', Size = (byte)(values.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? 4 : 8) };
            if (values.Count > 0 && values.All(v => v is long || v is double)) return new Col { Kind = 'f', Size = 8 };
            return new Col { Kind = values.FirstOrDefault() is byte[] ? 'x' : 's' };
        }

        // A value as T-SQL stores it in a column of this type, in SQLite's form: dates and GUIDs
        // canonical, numbers as numbers, decimals rounded to their scale; null where T-SQL fails to convert.
        public object Store(object v)
        {
            var inv = CultureInfo.InvariantCulture;
            string s = (v as string)?.Trim();
            switch (Kind)
            {
                case 't': return s == "" ? Tds.Date(Tds.Epoch) : DateTime.TryParse(s, inv, DateTimeStyles.None, out var d) ? Tds.Date(d) : null;
                case 'g': return Guid.TryParse(s, out var g) ? g.ToString() : null;
                case 'b': return s == null ? (object)(Convert.ToDouble(v) != 0 ? 1L : 0L) : bool.TryParse(s, out var x) ? (x ? 1L : 0L)
                        : double.TryParse(s, NumberStyles.Float, inv, out var y) ? (object)(y != 0 ? 1L : 0L) : null;
                case 'i': return s == null ? (v is double n ? (long)n : v) : s == "" ? 0L : long.TryParse(s, NumberStyles.Integer, inv, out var l) ? (object)l : null;
                case 'f':
                    double f = 0;
                    if (s != null && s != "" && !double.TryParse(s, NumberStyles.Float, inv, out f)) return null;
                    f = s == null ? Convert.ToDouble(v) : f;
                    return Size == 4 ? (float)f : f;   // real keeps a float's precision
                case 'd':
                    decimal m = 0;
                    if (s != null && !decimal.TryParse(s, NumberStyles.Float, inv, out m)) return null;
                    // Decimals are held as double, so a value with more than about 15 significant
                    // digits loses precision, whereas SQL Server keeps decimal exact up to 38
                    // digits.
                    return (double)Math.Round(s == null ? Convert.ToDecimal(v) : m, Scale, MidpointRounding.AwayFromZero);
                default: return v;
            }
        }
    }

    class Tds
    {
        public const ushort More = 1, Error = 2, Count = 0x10;
        public static readonly byte[] Collation = { 0x04, 0x08, 0xD0, 0x00, 0x00 };   // Chinese_PRC_CI_AS
        public static readonly DateTime Epoch = new DateTime(1900, 1, 1);
        public static string Date(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        readonly MemoryStream ms = new MemoryStream();
        BinaryWriter b;
        public bool Rpc;   // statements end in DONEINPROC and the request in DONEPROC

        public Tds() { b = new BinaryWriter(ms); }

        public byte[] ToArray() => ms.ToArray();

        void BVarChar(string s)
        {
            s = s.Length > 255 ? s.Substring(0, 255) : s;
            b.Write((byte)s.Length);
            b.Write(Encoding.Unicode.GetBytes(s));
        }

        public void EnvChange(byte type, string now, string before)
        {
            b.Write((byte)0xE3);
            b.Write((ushort)(3 + 2 * (now.Length + before.Length)));
            b.Write(type);
            BVarChar(now);
            BVarChar(before);
        }

        public void EnvChange(byte type, byte[] now, byte[] before)
        {
            b.Write((byte)0xE3);
            b.Write((ushort)(3 + now.Length + before.Length));
            b.Write(type);
            b.Write((byte)now.Length);
            b.Write(now);
            b.Write((byte)before.Length);
            b.Write(before);
        }

        // TDS 7.4, server version 10.50.1600 (SQL Server 2008 R2).
        public void LoginAck()
        {
            const string name = "SQL Server stand-in";
            b.Write((byte)0xAD);
            b.Write((ushort)(10 + 2 * name.Length));
            b.Write((byte)1);
            b.Write(new byte[] { 0x74, 0, 0, 4 });
            BVarChar(name);
            b.Write(new byte[] { 10, 50, 0x06, 0x40 });
        }

        public void Fail(string message)
        {
            string m = message.Length > 4000 ? message.Substring(0, 4000) : message;
            b.Write((byte)0xAA);
            b.Write((ushort)(14 + 2 * m.Length));
            // The error number is always 50000, with state 1 and severity 16, where SQL Server
            // sends the number and severity of each particular error.
            b.Write(50000);
            b.Write((byte)1);
            b.Write((byte)16);
            b.Write((ushort)m.Length);
            b.Write(Encoding.Unicode.GetBytes(m));
            b.Write((ushort)0);   // server and procedure names, empty
            b.Write(0);
        }

        public void Done(ushort status, int cmd, long count, bool last = false)
        {
            b.Write((byte)(!Rpc ? 0xFD : last ? 0xFE : 0xFF));
            b.Write(status);
            b.Write((ushort)cmd);
            b.Write(count);
        }

        // COLMETADATA and a ROW for each row; written whole or not at all.
        public void Rows(Col[] cols, List<object[]> rows)
        {
            var main = b;
            b = new BinaryWriter(new MemoryStream());
            try
            {
                b.Write((byte)0x81);
                b.Write((ushort)cols.Length);
                foreach (var c in cols)
                {
                    b.Write(0);
                    b.Write((ushort)1);   // nullable
                    switch (c.Kind)
                    {
                        // Every text column is described as nvarchar(max) whatever its declared
                        // type and length, where SQL Server describes varchar(50) or nvarchar(50)
                        // with their own type and length.
                        case 's': b.Write((byte)0xE7); b.Write((ushort)0xFFFF); b.Write(Collation); break;
                        case 'x': b.Write((byte)0xA5); b.Write((ushort)0xFFFF); break;
                        // Precision is always 38 here, where SQL Server reports the declared one,
                        // such as 18 for decimal(18,2).
                        case 'd': b.Write((byte)0x6A); b.Write((byte)17); b.Write((byte)38); b.Write(c.Scale); break;
                        // Every date column goes out as an 8-byte DATETIMN, so date, datetime2 and
                        // smalldatetime read back as datetime with its 1/300-second time. SQL
                        // Server at TDS 7.4 sends date and datetime2 as DATEN and DATETIME2N, and
                        // smalldatetime in 4 bytes.
                        default: b.Write((byte)(c.Kind == 'i' ? 0x26 : c.Kind == 'b' ? 0x68 : c.Kind == 'f' ? 0x6D : c.Kind == 'g' ? 0x24 : 0x6F)); b.Write(c.Size); break;
                    }
                    BVarChar(c.Name);
                }
                foreach (var row in rows)
                {
                    b.Write((byte)0xD1);
                    for (int i = 0; i < cols.Length; i++) Value(cols[i], row[i]);
                }
                ((MemoryStream)b.BaseStream).WriteTo(main.BaseStream);
            }
            finally
            {
                b = main;
            }
        }

        void Value(Col c, object v)
        {
            if (v == null)
            {
                if (c.Kind == 's' || c.Kind == 'x') b.Write(ulong.MaxValue);
                else b.Write((byte)0);
                return;
            }
            switch (c.Kind)
            {
                case 's':
                case 'x':
                    byte[] data = v as byte[] ?? Encoding.Unicode.GetBytes(Convert.ToString(v, Inv));
                    b.Write((ulong)data.Length);
                    if (data.Length > 0)
                    {
                        b.Write(data.Length);
                        b.Write(data);
                    }
                    b.Write(0);
                    return;
                case 'd':
                    decimal m = Convert.ToDecimal(v, Inv);
                    int[] bits = decimal.GetBits(Math.Round(Math.Abs(m), c.Scale, MidpointRounding.AwayFromZero) + new decimal(0, 0, 0, false, c.Scale));
                    b.Write((byte)17);
                    b.Write((byte)(m < 0 ? 0 : 1));
                    b.Write(bits[0]);
                    b.Write(bits[1]);
                    b.Write(bits[2]);
                    b.Write(0);
                    return;
                case 'g':
                    b.Write((byte)16);
                    b.Write((v is Guid g ? g : Guid.Parse((string)v)).ToByteArray());
                    return;
                case 't':
                    var d = DateTime.Parse((string)v, Inv);
                    b.Write((byte)8);
                    b.Write((d.Date - Epoch).Days);
                    b.Write((int)Math.Round(d.TimeOfDay.Ticks * 3 / 100000.0));
                    return;
                case 'f':
                    b.Write(c.Size);
                    if (c.Size == 4) b.Write(Convert.ToSingle(v, Inv));
                    else b.Write(Convert.ToDouble(v, Inv));
                    return;
            }
            long x = Convert.ToInt64(v, Inv);
            b.Write(c.Size);
            if (c.Kind == 'b') b.Write((byte)(x != 0 ? 1 : 0));
            else if (c.Size == 1) b.Write((byte)x);
            else if (c.Size == 2) b.Write((short)x);
            else if (c.Size == 4) b.Write((int)x);
            else b.Write(x);
        }
    }
}
