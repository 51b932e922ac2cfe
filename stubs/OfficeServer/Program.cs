// Stand-in for the office server that WcpLite synchronises with (the real one is the
// office's own system and can't be had here). It listens on 127.0.0.1 at the port it is
// given and serves the folder it is given, one connection at a time:
//   PUT <name> <length>\n + bytes   stores the file in the folder, answers OK
//   GET\n                           answers FILE <name> <length>\n + bytes for each file it
//                                   holds for the handheld (meta.xml, notify.xml, ws_*.xml), then END
// Usage: mono OfficeServer.exe <port> <folder>
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace OfficeServer
{
	public class Program
	{
		public static void Main(string[] args)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
			listener.Start();
			Console.WriteLine("Office server stand-in on 127.0.0.1:" + args[0] + " serving " + args[1]);
			while (true)
			{
				using (TcpClient client = listener.AcceptTcpClient())
				{
					try
					{
						Serve(client.GetStream(), args[1]);
					}
					catch (IOException ex)
					{
						Console.WriteLine("Connection ended: " + ex.Message);
					}
				}
			}
		}

		private static void Serve(NetworkStream stream, string folder)
		{
			string line;
			while ((line = ReadLine(stream)) != null)
			{
				string[] parts = line.Split(' ');
				if (parts[0] == "PUT" && parts.Length == 3)
				{
					byte[] data = new byte[int.Parse(parts[2])];
					for (int read = 0; read < data.Length; )
					{
						int n = stream.Read(data, read, data.Length - read);
						if (n <= 0) throw new IOException("client closed during PUT");
						read += n;
					}
					File.WriteAllBytes(Path.Combine(folder, Path.GetFileName(parts[1])), data);
					Console.WriteLine("Stored " + parts[1] + " (" + data.Length + " bytes)");
					Write(stream, "OK\n");
				}
				else if (parts[0] == "GET")
				{
					foreach (string path in Directory.GetFiles(folder))
					{
						string name = Path.GetFileName(path);
						if (name != "meta.xml" && name != "notify.xml" && !(name.StartsWith("ws_") && name.EndsWith(".xml"))) continue;
						byte[] data = File.ReadAllBytes(path);
						Write(stream, "FILE " + name + " " + data.Length + "\n");
						stream.Write(data, 0, data.Length);
						Console.WriteLine("Sent " + name);
					}
					Write(stream, "END\n");
				}
				else
				{
					Write(stream, "ERROR unknown command\n");
				}
			}
		}

		private static void Write(Stream stream, string text)
		{
			byte[] b = Encoding.ASCII.GetBytes(text);
			stream.Write(b, 0, b.Length);
		}

		private static string ReadLine(Stream stream)
		{
			StringBuilder sb = new StringBuilder();
			int c;
			while ((c = stream.ReadByte()) != '\n')
			{
				if (c < 0) return sb.Length == 0 ? null : sb.ToString();
				sb.Append((char)c);
			}
			return sb.ToString();
		}
	}
}
