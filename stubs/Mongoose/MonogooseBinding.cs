// Stand-in for the Mongoose web server's C# binding: a small HTTP server on 127.0.0.1 that asks the event handler about each request and serves files from its document root.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

public delegate int MongooseEventHandler(IntPtr conn, int ev);

public delegate IntPtr MongooseThreadHandler(IntPtr server);

/// <summary>
/// The connection here holds only the method and URI; the Mongoose connection struct also carries
/// the query string, request headers and body.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct MongooseConnection
{
	[MarshalAs(UnmanagedType.LPStr)]
	public string request_method;
	[MarshalAs(UnmanagedType.LPStr)]
	public string uri;
}

public static class MongooseEvents
{
	public const int MG_AUTH = 1;
	public const int MG_REQUEST = 2;
}

public static class MongooseUtils
{
	public const int MG_FALSE = 0;
	public const int MG_TRUE = 1;
}

public class MongooseHeader
{
	public readonly string name;
	public readonly string value;

	public MongooseHeader(string name, string value)
	{
		this.name = name;
		this.value = value;
	}
}

public static class MonogooseBinding
{
	private sealed class Server
	{
		public string documentRoot;
		public TcpListener listener;
		public MongooseEventHandler handler;
		public readonly Dictionary<string, string> options = new Dictionary<string, string> { { "index_files", "index.html" } };
	}

	private static Server Get(IntPtr server)
	{
		return (Server)GCHandle.FromIntPtr(server).Target;
	}

	public static IntPtr CreateServer(string documentRoot, string port, MongooseEventHandler handler)
	{
		var server = new Server { documentRoot = Path.GetFullPath(documentRoot), handler = handler };
		server.listener = new TcpListener(IPAddress.Loopback, int.Parse(port));
		server.listener.Start();
		return GCHandle.ToIntPtr(GCHandle.Alloc(server));
	}

	/// <summary>Keeps an option; cgi_interpreter and cgi_pattern are kept but no CGI is run.</summary>
	public static string SetOption(IntPtr server, string name, string value)
	{
		Get(server).options[name] = value;
		return null;
	}

	public static Thread StartThread(IntPtr server, MongooseThreadHandler handler)
	{
		var thread = new Thread(() => handler(server)) { IsBackground = true };
		thread.Start();
		return thread;
	}

	/// <summary>Answers the requests that arrive within the given time.</summary>
	public static int PollServer(IntPtr server, int milliseconds)
	{
		var self = Get(server);
		var end = DateTime.UtcNow.AddMilliseconds(milliseconds);

		while (DateTime.UtcNow < end)
		{
			if (!self.listener.Pending())
			{
				Thread.Sleep(5);
				continue;
			}

			try
			{
				using (var client = self.listener.AcceptTcpClient())
				{
					Answer(self, client.GetStream());
				}
			}
			catch (IOException)
			{
				// The client hung up: only its connection ends.
			}
		}

		return 0;
	}

	public static void DestroyServer(ref IntPtr server)
	{
		var handle = GCHandle.FromIntPtr(server);
		((Server)handle.Target).listener.Stop();
		handle.Free();
		server = IntPtr.Zero;
	}

	private static void Answer(Server server, NetworkStream stream)
	{
		var reader = new StreamReader(stream, Encoding.ASCII);
		var request = (reader.ReadLine() ?? string.Empty).Split(' ');

		while (!string.IsNullOrEmpty(reader.ReadLine()))
		{
		}

		var connection = new MongooseConnection { request_method = request[0], uri = request.Length > 1 ? request[1] : "/" };
		var pointer = Marshal.AllocHGlobal(Marshal.SizeOf<MongooseConnection>());
		Marshal.StructureToPtr(connection, pointer, false);

		try
		{
			if (server.handler(pointer, MongooseEvents.MG_AUTH) == MongooseUtils.MG_FALSE)
			{
				Send(stream, "401 Unauthorized", new byte[0]);
			}
			else if (server.handler(pointer, MongooseEvents.MG_REQUEST) == MongooseUtils.MG_FALSE)
			{
				var file = FindFile(server, Uri.UnescapeDataString(connection.uri.Split('?')[0]));

				if (file != null)
				{
					Send(stream, "200 OK", File.ReadAllBytes(file));
				}
				else
				{
					Send(stream, "404 Not Found", new byte[0]);
				}
			}
		}
		finally
		{
			Marshal.DestroyStructure<MongooseConnection>(pointer);
			Marshal.FreeHGlobal(pointer);
		}
	}

	/// <summary>The file for the URI under the document root; for a folder, the first of its index files.</summary>
	private static string FindFile(Server server, string uri)
	{
		var path = Path.GetFullPath(Path.Combine(server.documentRoot, uri.TrimStart('/')));

		if (!path.StartsWith(server.documentRoot))
		{
			return null;
		}

		if (Directory.Exists(path))
		{
			foreach (var index in server.options["index_files"].Split(','))
			{
				if (File.Exists(Path.Combine(path, index)))
				{
					return Path.Combine(path, index);
				}
			}
		}

		return File.Exists(path) ? path : null;
	}

	private static void Send(NetworkStream stream, string status, byte[] body)
	{
		// Replies here have no Content-Type and always close the connection; Mongoose picks the
		// content type from the file extension and can keep connections alive.
		var head = "HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
		stream.Write(Encoding.ASCII.GetBytes(head));
		stream.Write(body);
	}
}
