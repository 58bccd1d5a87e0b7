using ProtoBuf;
using SOLVATOR;

/// <summary>
/// A title the role holds, until timeout (UTC seconds; 0 for ever), and whether it is worn. A
/// request to wear one sends its baseID with isDressed.
/// </summary>
[ProtoContract]
public class Title
{
	[ProtoMember(1)]
	public int baseID;

	[ProtoMember(2)]
	public uint timeout;

	[ProtoMember(3)]
	public bool isDressed;

	private TitleInfoTab Info
	{
		get { return MonoSingleton<ResTableMng>.Instance.getInfo<TitleInfoTab>(baseID); }
	}

	/// <summary>
	/// The kind of the title (1 to 10), 0 for an id with no row.
	/// </summary>
	public int type
	{
		get { return Info == null ? 0 : Info.type; }
	}

	public string typeString
	{
		get { return Info == null ? string.Empty : Info.typeName; }
	}

	public bool isTimeout
	{
		get { return timeout != 0 && MonoSingleton<NetMng>.Instance.utcToLocalTime(timeout) <= MonoSingleton<NetMng>.Instance.CurServerTime32; }
	}
}

/// <summary>
/// The skills asked to be raised a level.
/// </summary>
[ProtoContract]
public class SkillList
{
	[ProtoMember(1)]
	public System.Collections.Generic.List<int> baseIDs;
}

/// <summary>
/// The month's sign-in: the days claimed (bit n for day n) and the days logged in. A claim sends
/// the day's bit in getFlag; asking with none gets the month's state.
/// </summary>
[ProtoContract]
public class SignIn
{
	[ProtoMember(1)]
	public uint getFlag;

	[ProtoMember(2)]
	public int signDays;
}
