/// <summary>
/// Message commands. A request and its reply share a command. ConnectSucc and Disconnect are
/// raised on this side by the socket; the lXxx ones are LocalMng's messages to the screens.
/// </summary>
public enum CmdEnum
{
	None = 0,
	ConnectSucc = 1,
	Disconnect = 2,

	Login = 100,
	RoleList = 101,
	RoleCreate = 102,

	BagList = 110,
	StoreList = 111,
	MissionList = 112,
	SocialList = 113,
	RecommendList = 114,
	OtherRoleInfo = 115,
	PVPTargets = 116,
	PVPTargets2 = 117,
	TopList = 118,
	PVPRecordList = 119,
	PVPRecordList2 = 120,
	MapList = 121,
	MapDoneReward = 122,

	StoreCharge = 200,
	StoreChargeOK = 201,
	StoreBuy = 202,
	StoreRandomRefresh = 203,
	Exchange = 204,
	ItemSell = 205,

	UpgradeSkill = 300,
	SpriteBuy = 301,
	SpriteFight = 302,
	SpriteLevelUp = 303,
	DressTitle = 304,
	ChangePhoto = 305,
	SignInInfo = 306,

	FriendRequest = 400,
	FriendDel = 401,
	GuildAssistantUpdate = 402,
	GuildMemberKick = 403,
	PVPStart = 404,
	PVPStart2 = 405,
	PVPClearCD = 406,
	PVPClearCD2 = 407,

	lRoleInfoUpdate = 10000,
	lBagItemUpdate = 10001,
	lStoreUpdate = 10002,
	lMapUpdate = 10003,
	lMissionUpdate = 10004,
	lAchievementUpdate = 10005,
	lSocialUpdate = 10006,
	lTopUpdate = 10007,
	lCtrlUnit = 10008
}
