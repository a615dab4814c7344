// Stand-in for the SQL Server: speaks as much TDS on a loopback port as Mono's SqlClient needs and
// hands each batch and procedure call to PostgreSQL. A bare call name(args) runs as SELECT * FROM name(args).
// Settings: port and PostgreSQL connection string, as arguments or TDS_PORT and PG_CONNECTION.
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;

int port = int.Parse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("TDS_PORT") ?? "11433");
string pg = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("PG_CONNECTION")
	?? "Host=127.0.0.1;Port=15432;Username=postgres;Database=postgres";
byte[] collation = [9, 4, 0xD0, 0, 0x34]; // LCID 0x0409, its flags, sort id 0x34
var listener = new TcpListener(IPAddress.Loopback, port);
listener.Start();
while (true)
{
	var client = listener.AcceptTcpClient();
	new Thread(() => Serve(client)).Start();
}

void Serve(TcpClient client)
{
	try
	{
		using var s = client.GetStream();
		using var db = new NpgsqlConnection(pg);
		while (Receive(s) is var (type, data))
		{
			var o = new MemoryStream();
			var w = new BinaryWriter(o);
			if (type == 0x12) // PRELOGIN: version 16, encryption not supported
				w.Write(new byte[] { 0, 0, 11, 0, 6, 1, 0, 17, 0, 1, 0xFF, 16, 0, 0, 0, 0, 0, 2 });
			else if (type == 0x10) // LOGIN7
			{
				db.Open();
				Token(w, 0xE3, t => { t.Write(new byte[] { 7, 5 }); t.Write(collation); t.Write((byte)0); }); // collation for parameters
				Token(w, 0xAD, t => { t.Write((byte)1); t.Write(new byte[] { 0x74, 0, 0, 4 }); BVar(t, "stand-in"); t.Write(0); });
				Done(w, 0, 0);
			}
			else if (type == 0x01) // SQL batch: ALL_HEADERS, then the text
				Batch(w, db, Encoding.Unicode.GetString(data.AsSpan(BitConverter.ToInt32(data))));
			else if (type == 0x03) // RPC: ALL_HEADERS, then the procedure and its parameters
				Rpc(w, db, new BinaryReader(new MemoryStream(data[BitConverter.ToInt32(data)..])));
			Send(s, o.ToArray());
		}
	}
	catch (Exception e) { Console.Error.WriteLine(e.Message); }
	client.Close();
}

// A procedure call with NVARCHAR parameters runs as SELECT * FROM name($1, ...), the name quoted.
void Rpc(BinaryWriter w, NpgsqlConnection db, BinaryReader r)
{
	var name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadUInt16() * 2));
	r.ReadUInt16(); // option flags
	var args = new List<object>();
	while (r.BaseStream.Position < r.BaseStream.Length)
	{
		r.ReadBytes(r.ReadByte() * 2 + 1); // name, status
		if (r.ReadByte() != 0xE7)
			throw new NotSupportedException("parameters other than NVARCHAR");
		r.ReadBytes(7); // max length, collation
		int n = r.ReadUInt16();
		args.Add(n == 0xFFFF ? DBNull.Value : Encoding.Unicode.GetString(r.ReadBytes(n)));
	}
	var q = new NpgsqlCommandBuilder();
	var proc = string.Join(".", name.Split('.').Select(p => q.QuoteIdentifier(p.ToLowerInvariant())));
	Batch(w, db, "SELECT * FROM " + proc + "(" + string.Join(", ", args.Select((a, i) => "$" + (i + 1))) + ")", args);
}

// Parameters, where there are any, go untyped, for PostgreSQL to convert as SQL Server would.
void Batch(BinaryWriter w, NpgsqlConnection db, string sql, List<object>? args = null)
{
	var call = Regex.Match(sql, @"^\s*([\w.]+\s*\(.*\))\s*;?\s*$", RegexOptions.Singleline);
	if (call.Success)
		sql = "SELECT * FROM " + call.Groups[1].Value;
	long rows = -1;
	try
	{
		var c = new NpgsqlCommand(sql, db);
		foreach (var a in args ?? [])
			c.Parameters.Add(new NpgsqlParameter { Value = a, NpgsqlDbType = NpgsqlTypes.NpgsqlDbType.Unknown });
		using var r = c.ExecuteReader();
		do
		{
			if (rows >= 0)
				Done(w, 0x11, rows);
			rows = 0;
			if (r.FieldCount > 0)
			{
				w.Write((byte)0x81);
				w.Write((short)r.FieldCount);
				for (int i = 0; i < r.FieldCount; i++)
				{
					// user type, nullable, NVARCHAR(4000) with its collation, name
					w.Write(0);
					w.Write((short)1);
					w.Write(new byte[] { 0xE7, 0x40, 0x1F });
					w.Write(collation);
					BVar(w, r.GetName(i));
				}
			}
			while (r.Read())
			{
				rows++;
				w.Write((byte)0xD1);
				for (int i = 0; i < r.FieldCount; i++)
				{
					var v = r.IsDBNull(i) ? null : Encoding.Unicode.GetBytes(Convert.ToString(r.GetValue(i), CultureInfo.InvariantCulture)!);
					w.Write((short)(v?.Length ?? -1));
					w.Write(v ?? []);
				}
			}
		} while (r.NextResult());
		Done(w, 0x10, rows);
	}
	catch (Exception e)
	{
		var msg = (e as PostgresException)?.MessageText ?? e.Message;
		Token(w, 0xAA, t =>
		{
			t.Write(50000);
			t.Write((byte)1);
			t.Write((byte)16);
			t.Write((short)msg.Length);
			t.Write(Encoding.Unicode.GetBytes(msg));
			BVar(t, "stand-in");
			BVar(t, "");
			t.Write(1);
		});
		Done(w, 2, 0);
	}
}

// One message from the client, over as many packets as it takes: (type, payload), or null at the end.
(int, byte[])? Receive(Stream s)
{
	var m = new MemoryStream();
	var h = new byte[8];
	do
	{
		if (s.ReadAtLeast(h, 8, false) < 8)
			return null;
		var b = new byte[(h[2] << 8 | h[3]) - 8];
		s.ReadExactly(b);
		m.Write(b);
	} while ((h[1] & 1) == 0);
	return (h[0], m.ToArray());
}

void Send(Stream s, byte[] d)
{
	for (int i = 0, id = 1; ; i += 4088, id++)
	{
		int n = Math.Min(4088, d.Length - i);
		bool last = i + n == d.Length;
		s.Write([4, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)(n + 8), 0, 0, (byte)id, 0]);
		s.Write(d, i, n);
		if (last)
			return;
	}
}

void Token(BinaryWriter w, byte token, Action<BinaryWriter> body)
{
	var m = new MemoryStream();
	body(new BinaryWriter(m));
	w.Write(token);
	w.Write((short)m.Length);
	w.Write(m.ToArray());
}

void BVar(BinaryWriter w, string v)
{
	w.Write((byte)v.Length);
	w.Write(Encoding.Unicode.GetBytes(v));
}

void Done(BinaryWriter w, short status, long rows)
{
	w.Write((byte)0xFD);
	w.Write(status);
	w.Write((short)0xC1);
	w.Write(rows);
}
