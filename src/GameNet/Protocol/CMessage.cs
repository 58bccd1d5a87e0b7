using System;
using System.IO;
using GameStructs;
using ProtoBuf;

namespace GameNet.Protocol
{
	/// <summary>
	/// A message handed to listeners: the socket it came from, its header, and its body, read as
	/// the type a listener asks for.
	/// </summary>
	public class CMessage
	{
		public int m_socketHashCode;

		public ProtoBody m_protoBody;

		private object m_protoObj;

		public CMessage(int socketHashCode, CmdEnum cmd, byte[] body)
		{
			m_socketHashCode = socketHashCode;
			m_protoBody = new ProtoBody { cmd = cmd, body = body };
		}

		/// <summary>
		/// A message raised on this side, holding its object already.
		/// </summary>
		public CMessage(CmdEnum cmd, object protoObj)
		{
			m_protoBody = new ProtoBody { cmd = cmd };
			m_protoObj = protoObj;
		}

		/// <summary>
		/// The body as that type; read once, so every listener gets the same object.
		/// </summary>
		public object GetProtoObj(Type type)
		{
			if (m_protoObj == null && m_protoBody.body != null)
			{
				m_protoObj = Serializer.NonGeneric.Deserialize(type, new MemoryStream(m_protoBody.body));
			}
			return m_protoObj;
		}

		public static byte[] Serialize(object protoObj)
		{
			MemoryStream stream = new MemoryStream();
			if (protoObj != null)
			{
				Serializer.NonGeneric.Serialize(stream, protoObj);
			}
			return stream.ToArray();
		}
	}
}
