using ProtoBuf;
using SOLVATOR;

/// <summary>
/// A sprite (pet): the role's own (isBuyed) or one the shop offers. Its attributes, skill and
/// power follow from its SpriteStageInfoTab row and level. A level-up request says how many
/// level-up stones it uses.
/// </summary>
[ProtoContract]
public class SpriteInfo
{
	/// <summary>
	/// The share, in percent, of a sprite's attributes that reaches the roles while it does not
	/// fight.
	/// </summary>
	public const int unFightAttrAddition = 10;

	[ProtoMember(1)]
	public int baseID;

	[ProtoMember(2)]
	public int level = 1;

	[ProtoMember(3)]
	public uint? exp;

	[ProtoMember(4)]
	public bool isFight;

	[ProtoMember(5)]
	public bool isBuyed;

	[ProtoMember(6)]
	public int useStuffCount;

	private SpriteStageInfoTab Info
	{
		get { return MonoSingleton<ResTableMng>.Instance.getInfo<SpriteStageInfoTab>(baseID); }
	}

	/// <summary>
	/// The row's attributes grown by their step for each level past the first.
	/// </summary>
	public UnitAttrSet attrSet
	{
		get
		{
			SpriteStageInfoTab info = Info;
			int steps = level - 1;
			return new UnitAttrSet
			{
				maxHP = info.maxHP + info.maxHPStep * steps,
				phyDam = info.phyDam + info.phyDamStep * steps,
				phyDef = info.phyDef + info.phyDefStep * steps,
				hitRate = info.hitRate,
				avoidRate = info.avoidRate,
				breakDef = info.breakDef
			};
		}
	}

	/// <summary>
	/// The sprite's skill at its level: one skill level every ten sprite levels.
	/// </summary>
	public int skillID
	{
		get { return Info.skillID + (level - 1) / 10; }
	}

	public int power
	{
		get { return attrSet.power; }
	}

	public SpriteInfo clone()
	{
		return (SpriteInfo)MemberwiseClone();
	}
}
