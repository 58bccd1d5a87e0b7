
namespace GameStructs
{
	/// <summary>
	/// A message as it travels: its command, and the protobuf-net body as it came off the wire
	/// (null for a message raised on this side).
	/// </summary>
	public class ProtoBody
	{
		public CmdEnum cmd;

		public byte[] body;
	}
}
