using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// Who logs in, and to which game server.
/// </summary>
[ProtoContract]
public class LoginInfo
{
	[ProtoMember(1)]
	public string account = string.Empty;

	[ProtoMember(2)]
	public string sid = string.Empty;

	[ProtoMember(3)]
	public int serverID;
}

/// <summary>
/// A result: ret 0 is success, otherwise str says why. time is the server's clock (UTC
/// seconds since 1970) when it answered.
/// </summary>
[ProtoContract]
public class NoticeRet
{
	[ProtoMember(1)]
	public int ret;

	[ProtoMember(2)]
	public string str = string.Empty;

	[ProtoMember(3)]
	public uint time;
}

/// <summary>
/// A game server; gameServerStatus holds flag bits (1 maintenance, 8 hot, 0x10 newest, 0x20 new).
/// </summary>
[ProtoContract]
public class ServerInfo
{
	[ProtoMember(1)]
	public int serverID;

	[ProtoMember(2)]
	public string serverName = string.Empty;

	[ProtoMember(3)]
	public string gameServerHost = string.Empty;

	[ProtoMember(4)]
	public int gameServerport;

	[ProtoMember(5)]
	public int gameServerStatus;
}

[ProtoContract]
public class ServerList
{
	[ProtoMember(1)]
	public List<ServerInfo> servers = new List<ServerInfo>();
}
