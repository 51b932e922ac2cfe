/*
 * Keeps a queue of TcpQueueBean items and drains it on a new background thread each time
 * processQueue is called. Each file is sent as a PUT line followed by its bytes. A GET then asks
 * the server for its files, which are written into the data folder, and Meta is reloaded when
 * meta.xml arrives. connect must have opened the stream first. Progress reaches the observers as
 * text on the worker thread. Any failure other than a send's IOException ends the run, closes the
 * connection and reports the error.
 */
using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using WcpLite.beans;

namespace WcpLite
{
	/// <summary>
	/// Talks to the office server: sends the queued files and fetches the server's files
	/// on a background thread, telling its observers each step
	/// </summary>
	class TcpWorker
	{
		private ArrayList observers = new ArrayList();
		private Queue queue = new Queue();
		private TcpClient client;
		private NetworkStream stream;

		public void addObserver(Observer o)
		{
			lock (observers) { observers.Add(o); }
		}

		public void removeObserver(Observer o)
		{
			lock (observers) { observers.Remove(o); }
		}

		private void notify(String msg)
		{
			Observer[] current;
			// Copies the observers under the lock and calls them outside it, so an observer can
			// add or remove observers during update without changing the list under the loop.
			lock (observers) { current = (Observer[])observers.ToArray(typeof(Observer)); }
			foreach (Observer o in current)
			{
				o.update(TcpMessage.UPDATE, msg);
			}
		}

		/// <summary>
		/// Connects to the server and port named in settings.xml
		/// </summary>
		public bool connect()
		{
			try
			{
				// Drops any previous connection first. A missing server or port setting, a
				// non-numeric port or a refused connection all land in the catch and give false.
				close();
				client = new TcpClient(Meta.getSetting("server"), int.Parse(Meta.getSetting("port")));
				stream = client.GetStream();
				return true;
			}
			catch (Exception ex)
			{
				Logger.error("Could not connect: " + ex.Message);
				close();
				return false;
			}
		}

		private void close()
		{
			if (client != null) client.Close();
			client = null;
			stream = null;
		}

		public bool isConnected()
		{
			// Connected reports the state as of the last socket operation. A server that has gone
			// may still read as connected until a read or write fails.
			return client != null && client.Connected;
		}

		public void reset()
		{
			lock (queue) { queue.Clear(); }
		}

		public void addToQueue(TcpQueueBean bean)
		{
			lock (queue) { queue.Enqueue(bean); }
		}

		public void processQueue()
		{
			Thread t = new Thread(new ThreadStart(run));
			// A background thread does not keep the process alive once the windows close.
			t.IsBackground = true;
			t.Start();
		}

		private void run()
		{
			try
			{
				while (true)
				{
					TcpQueueBean bean;
					lock (queue)
					{
						// The lock is held only while taking the next item, so addToQueue can run
						// while a file is being sent.
						if (queue.Count == 0) break;
						bean = (TcpQueueBean)queue.Dequeue();
					}
					notify(bean.message);
					sendFile(bean.fileStatus);
				}
				receiveFiles();
				notify("Synchronisation complete.");
			}
			catch (Exception ex)
			{
				Logger.error("Synchronisation failed: " + ex.Message);
				close();
				notify("Synchronisation failed: " + ex.Message);
			}
		}

		/// <summary>
		/// A send's IOException is logged and reported with the item's error message, and the run
		/// goes on to the next item. This includes a reply other than OK. The file is kept and
		/// fileSent is not set.
		/// </summary>
		private void sendFile(FileStatus fs)
		{
			try
			{
				byte[] data = File.ReadAllBytes(fs.filePath);
				writeLine("PUT " + fs.fileName + " " + data.Length);
				stream.Write(data, 0, data.Length);
				if (readLine() != "OK") throw new IOException("The server did not take " + fs.fileName);
				fs.fileSent = true;
			}
			catch (IOException ex)
			{
				Logger.error(fs.msgError + " " + ex.Message);
				notify(fs.msgError);
				return;
			}
			// Deletes the local file only after the server has answered OK.
			if (fs.deleteOnComplete) File.Delete(fs.filePath);
			notify(fs.msgSuccess);
		}

		private void receiveFiles()
		{
			writeLine("GET");
			String line;
			while ((line = readLine()) != "END")
			{
				String[] parts = line.Split(' ');
				if (parts.Length != 3 || parts[0] != "FILE") throw new IOException("Unexpected reply: " + line);
				// Reads exactly the announced length, looping because Read may return fewer bytes
				// than asked for.
				byte[] data = new byte[int.Parse(parts[2])];
				for (int read = 0; read < data.Length; )
				{
					int n = stream.Read(data, read, data.Length - read);
					if (n <= 0) throw new IOException("The server closed the connection.");
					read += n;
				}
				// For example, "sub\ws_monday.xml" becomes "sub/ws_monday.xml" and then
				// "ws_monday.xml", so only the bare name is used.
				parts[1] = Path.GetFileName(parts[1].Replace('\\', '/')); // the file stays in the data folder
				File.WriteAllBytes(WcpConstants.PATH + "\\" + parts[1], data);
				if (parts[1] == WcpConstants.META_DATA_FILE_NAME)
				{
					// A new meta.xml is loaded at once, so later getList calls see the new lists.
					Meta.load();
					notify(Messages.getFileMessage(parts[1]));
				}
				else
				{
					notify("Received " + parts[1] + ".");
				}
			}
		}

		private void writeLine(String line)
		{
			byte[] b = Encoding.ASCII.GetBytes(line + "\n");
			stream.Write(b, 0, b.Length);
		}

		/// <summary>
		/// Reads single bytes up to a newline and returns the text without it, each byte becoming
		/// one char. A closed connection throws rather than returning a partial line.
		/// </summary>
		private String readLine()
		{
			StringBuilder sb = new StringBuilder();
			int c;
			while ((c = stream.ReadByte()) != '\n')
			{
				if (c < 0) throw new IOException("The server closed the connection.");
				sb.Append((char)c);
			}
			return sb.ToString();
		}
	}
}
