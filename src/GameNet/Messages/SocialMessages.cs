using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// Another player as a friend list shows them. A friend request sends their dbid, or their name
/// when searched for.
/// </summary>
[ProtoContract]
public class SocialInfo
{
	[ProtoMember(1)]
	public uint dbid;

	[ProtoMember(2)]
	public string name = string.Empty;

	[ProtoMember(3)]
	public uint level;

	[ProtoMember(4)]
	public bool online;
}

[ProtoContract]
public class SocialInfoList
{
	[ProtoMember(1)]
	public List<SocialInfo> socialInfos;
}

/// <summary>
/// A member's place in the guild: 1 for a deputy.
/// </summary>
[ProtoContract]
public class GuildMemberInfo
{
	[ProtoMember(1)]
	public int job;
}

/// <summary>
/// A row of a ranking: the player and their rank.
/// </summary>
[ProtoContract]
public class TopInfo
{
	[ProtoMember(1)]
	public uint dbid;

	[ProtoMember(2)]
	public string name = string.Empty;

	[ProtoMember(3)]
	public uint level;

	[ProtoMember(4)]
	public uint rank;

	[ProtoMember(5)]
	public int power;
}

/// <summary>
/// A page of a ranking, or the opponents offered: its rows, whether the page is full (more may
/// follow), and the player's own row. A page is asked for with ProtoInt (ranking, page).
/// </summary>
[ProtoContract]
public class TopPage
{
	[ProtoMember(1)]
	public List<TopInfo> topInfos;

	[ProtoMember(2)]
	public bool isFull;

	[ProtoMember(3)]
	public TopInfo selfTopInfo;

	/// <summary>
	/// Which ranking and page, for a page of a ranking.
	/// </summary>
	[ProtoMember(4)]
	public int topType;

	[ProtoMember(5)]
	public int page;
}

/// <summary>
/// A challenge fought: the other player, whether it was won, and the rank after it.
/// </summary>
[ProtoContract]
public class PVPRecord
{
	[ProtoMember(1)]
	public string name = string.Empty;

	[ProtoMember(2)]
	public bool win;

	[ProtoMember(3)]
	public bool attack;

	[ProtoMember(4)]
	public uint rank;
}

[ProtoContract]
public class PVPRecordList
{
	[ProtoMember(1)]
	public List<PVPRecord> pvpRecords;
}

/// <summary>
/// Two numbers, for a request that needs no more.
/// </summary>
[ProtoContract]
public class ProtoInt
{
	[ProtoMember(1)]
	public int param;

	[ProtoMember(2)]
	public int param2;
}
