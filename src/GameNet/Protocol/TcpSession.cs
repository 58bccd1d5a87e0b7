using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace GameNet.Protocol
{
	/// <summary>
	/// A TCP connection carrying one frame per message: the length of what follows, the command,
	/// then the protobuf-net body (all lengths and commands are little-endian ints). Connecting and
	/// reading run on a thread of their own; what arrives waits in a queue until the main thread
	/// takes it.
	/// </summary>
	public class TcpSession
	{
		private TcpClient m_client;

		private readonly ConcurrentQueue<CMessage> m_received = new ConcurrentQueue<CMessage>();

		private readonly object m_sendLock = new object();

		/// <summary>
		/// Tells this connection's messages from those of an earlier one; 0 when not connected.
		/// </summary>
		public int SocketHashCode { get; private set; }

		/// <summary>
		/// Connects in the background. With notifyConnect, ConnectSucc is raised once connected;
		/// with notifyDisconnect, Disconnect is raised when connecting fails or the server goes.
		/// </summary>
		public void Connect(string host, int port, bool notifyConnect, bool notifyDisconnect)
		{
			Disconnect();
			TcpClient client = new TcpClient();
			int hashCode = client.Client.GetHashCode();
			m_client = client;
			SocketHashCode = hashCode;
			new Thread(() =>
			{
				try
				{
					client.Connect(host, port);
					if (notifyConnect)
					{
						m_received.Enqueue(new CMessage(hashCode, CmdEnum.ConnectSucc, null));
					}
					BinaryReader reader = new BinaryReader(client.GetStream());
					while (true)
					{
						CmdEnum cmd;
						byte[] body = ReadFrame(reader, out cmd);
						m_received.Enqueue(new CMessage(hashCode, cmd, body));
					}
				}
				catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
				{
					if (notifyDisconnect && m_client == client)
					{
						m_received.Enqueue(new CMessage(hashCode, CmdEnum.Disconnect, null));
					}
				}
			}) { IsBackground = true }.Start();
		}

		public void Disconnect()
		{
			TcpClient client = m_client;
			m_client = null;
			SocketHashCode = 0;
			if (client != null)
			{
				client.Close();
			}
		}

		public void Send(CmdEnum cmd, byte[] body)
		{
			TcpClient client = m_client;
			if (client == null || !client.Connected)
			{
				UnityEngine.Debug.LogWarning("not connected, dropped " + cmd);
				return;
			}
			lock (m_sendLock)
			{
				try
				{
					WriteFrame(client.GetStream(), cmd, body);
				}
				catch (IOException e)
				{
					UnityEngine.Debug.LogWarning("send " + cmd + " failed: " + e.Message);
				}
			}
		}

		/// <summary>
		/// The next message that arrived, if any.
		/// </summary>
		public bool TryReceive(out CMessage msg)
		{
			return m_received.TryDequeue(out msg);
		}

		public static void WriteFrame(Stream stream, CmdEnum cmd, byte[] body)
		{
			MemoryStream frame = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(frame);
			writer.Write(4 + body.Length);
			writer.Write((int)cmd);
			writer.Write(body);
			frame.WriteTo(stream);
		}

		/// <summary>
		/// Reads one frame; EndOfStreamException when the other side has closed.
		/// </summary>
		public static byte[] ReadFrame(BinaryReader reader, out CmdEnum cmd)
		{
			int length = reader.ReadInt32();
			cmd = (CmdEnum)reader.ReadInt32();
			byte[] body = reader.ReadBytes(length - 4);
			if (body.Length < length - 4)
			{
				throw new EndOfStreamException();
			}
			return body;
		}
	}
}
