// Stand-in for the game's server, on 127.0.0.1. It keeps, from a seed JSON file, what each account
// holds (its role, bag, store entries, missions, sign-in days, friends and recommendations, PVP
// opponents and records, unlocked maps, and the rankings), and answers each command the client sends with what
// it holds: Login with NoticeRet (ret 0, and its clock), RoleList with the account's role (no
// vocations for a new account), RoleCreate with the seed's start of the vocation asked for, the lists with
// the account's, OtherRoleInfo with another account's role, TopList with a page of ten, Exchange
// with the items made, SignInInfo with the month's sign-in (keeping the day a claim asks for),
// FriendRequest and FriendDel keeping the friend asked for, StoreCharge with a new order id and
// the store entry's price in fen from the seed, other requests with an echo of the command and
// body. It applies no game rules. It prints every request it receives (command and
// body). The client and the stand-in share the message classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Net;
using System.Net.Sockets;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using System.Threading;
using GameNet.Protocol;

public class GameServer
{
    /// <summary>What an account holds; a new account has no role.</summary>
    public class Account
    {
        public RoleInfo role;
        public List<Item> bag = new List<Item>();
        public List<StoreItem> storeItems = new List<StoreItem>();
        public List<Mission> missions = new List<Mission>();
        public SignIn signIn = new SignIn();
        public List<SocialInfo> friends = new List<SocialInfo>();
        public List<SocialInfo> recommends = new List<SocialInfo>();
        public TopPage pvpTargets = new TopPage();
        public TopPage pvpTargets2 = new TopPage();
        public List<PVPRecord> pvpRecords = new List<PVPRecord>();
        public List<PVPRecord> pvpRecords2 = new List<PVPRecord>();
        public List<int> maps = new List<int>();
    }

    /// <summary>What the seed file holds: the accounts, what a new role of each vocation starts with, and the price in fen of each store entry bought with money.</summary>
    public class Seed
    {
        public Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        public Dictionary<uint, RoleInfo> starts = new Dictionary<uint, RoleInfo>();
        public Dictionary<int, int> chargePrices = new Dictionary<int, int>();
        public Dictionary<int, List<TopInfo>> tops = new Dictionary<int, List<TopInfo>>();
    }

    /// <summary>Rows in a page of a ranking.</summary>
    public const int TopPageSize = 10;

    private static readonly JsonSerializerOptions s_json = new JsonSerializerOptions { IncludeFields = true };

    // A message's own fields only: the rest is what the client works out from them.
    private static readonly JsonSerializerOptions s_print = new JsonSerializerOptions
    {
        IncludeFields = true,
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { info =>
        {
            foreach (JsonPropertyInfo property in info.Properties.Where(p => !(p.AttributeProvider is FieldInfo field && field.IsDefined(typeof(ProtoBuf.ProtoMemberAttribute)))).ToList())
            {
                info.Properties.Remove(property);
            }
        } } },
    };

    // The body type of each request the client sends; a request with no body is not listed.
    private static readonly Dictionary<CmdEnum, Type> s_requestTypes = new Dictionary<CmdEnum, Type>
    {
        { CmdEnum.Login, typeof(LoginInfo) },
        { CmdEnum.RoleCreate, typeof(RoleInfo) },
        { CmdEnum.Exchange, typeof(ExchangeInfo) },
        { CmdEnum.StoreBuy, typeof(StoreItem) },
        { CmdEnum.ItemSell, typeof(ItemList) },
        { CmdEnum.UpgradeSkill, typeof(SkillList) },
        { CmdEnum.SpriteBuy, typeof(SpriteInfo) },
        { CmdEnum.SpriteFight, typeof(SpriteInfo) },
        { CmdEnum.SpriteLevelUp, typeof(SpriteInfo) },
        { CmdEnum.DressTitle, typeof(Title) },
        { CmdEnum.ChangePhoto, typeof(RoleInfo) },
        { CmdEnum.SignInInfo, typeof(SignIn) },
        { CmdEnum.FriendRequest, typeof(SocialInfo) },
        { CmdEnum.FriendDel, typeof(SocialInfo) },
        { CmdEnum.OtherRoleInfo, typeof(RoleInfo) },
        { CmdEnum.GuildMemberKick, typeof(RoleInfo) },
        { CmdEnum.GuildAssistantUpdate, typeof(RoleInfo) },
        { CmdEnum.PVPStart, typeof(TopInfo) },
        { CmdEnum.PVPStart2, typeof(TopInfo) },
        { CmdEnum.TopList, typeof(ProtoInt) },
        { CmdEnum.StoreRandomRefresh, typeof(ProtoInt) },
        { CmdEnum.MapDoneReward, typeof(MapDoneReward) },
        { CmdEnum.StoreCharge, typeof(StoreChargeInfo) },
        { CmdEnum.StoreChargeOK, typeof(StoreChargeInfo) },
    };

    private readonly TcpListener m_listener;
    private readonly Seed m_seed;
    private uint m_nextDbid = 20001;
    private int m_nextOrder = 1;

    /// <summary>Every request received, as printed: the command, then the body as JSON.</summary>
    public readonly List<string> requests = new List<string>();

    public GameServer(int port, string seedFile)
    {
        m_seed = JsonSerializer.Deserialize<Seed>(File.ReadAllText(seedFile), s_json);
        m_listener = new TcpListener(IPAddress.Loopback, port);
    }

    public int Port => ((IPEndPoint)m_listener.LocalEndpoint).Port;

    public void Start()
    {
        m_listener.Start();
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    TcpClient client = m_listener.AcceptTcpClient();
                    new Thread(() => serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException)
            {
                // The listener stopped.
            }
        }) { IsBackground = true }.Start();
    }

    public void Stop() => m_listener.Stop();

    private void serve(TcpClient client)
    {
        // The account this connection logged in as.
        string account = null;
        using (client)
        {
            try
            {
                BinaryReader reader = new BinaryReader(client.GetStream());
                while (true)
                {
                    byte[] body = TcpSession.ReadFrame(reader, out CmdEnum cmd);
                    object request = s_requestTypes.TryGetValue(cmd, out Type type) ? ProtoBuf.Serializer.NonGeneric.Deserialize(type, new MemoryStream(body)) : null;
                    lock (this)
                    {
                        string line = cmd + " " + (request == null ? "{}" : JsonSerializer.Serialize(request, type, s_print));
                        requests.Add(line);
                        Console.WriteLine(line);
                        object reply = handle(cmd, request, ref account);
                        TcpSession.WriteFrame(client.GetStream(), cmd, reply == null ? body : CMessage.Serialize(reply));
                    }
                }
            }
            catch (IOException)
            {
                // The client went.
            }
        }
    }

    private RoleInfo findRole(Predicate<RoleInfo> match)
    {
        return m_seed.accounts.Values.Select(a => a.role).FirstOrDefault(role => role != null && match(role));
    }

    /// <summary>The reply's body; null to echo the request's.</summary>
    private object handle(CmdEnum cmd, object request, ref string account)
    {
        Account held = account == null ? null : m_seed.accounts.GetValueOrDefault(account) ?? new Account();
        switch (cmd)
        {
            case CmdEnum.Login:
                // The channel's session ("<account>.<random part>") stands for its account; with
                // no session, the account is the one typed.
                LoginInfo login = (LoginInfo)request;
                account = login.sid.Length > 0 ? login.sid.Split('.')[0] : login.account;
                return new NoticeRet { ret = 0, time = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds() };
            case CmdEnum.RoleList:
                return held.role ?? new RoleInfo();
            case CmdEnum.RoleCreate:
                // A copy of what the seed starts the vocation asked for with, named as asked.
                RoleInfo asked = (RoleInfo)request;
                held.role = ProtoBuf.Serializer.DeepClone(m_seed.starts[asked.vocations[0].vocation]);
                held.role.dbid = m_nextDbid++;
                held.role.name = asked.name;
                m_seed.accounts[account] = held;
                return held.role;
            case CmdEnum.BagList:
                return new ItemList { items = held.bag };
            case CmdEnum.StoreList:
                return new StoreItemList { items = held.storeItems };
            case CmdEnum.MissionList:
                return new MissionList { missions = held.missions };
            case CmdEnum.SocialList:
                return new SocialInfoList { socialInfos = held.friends };
            case CmdEnum.RecommendList:
                return new SocialInfoList { socialInfos = held.recommends };
            case CmdEnum.FriendRequest:
                // Asked for by id, or by name when searched for.
                SocialInfo asker = (SocialInfo)request;
                RoleInfo friend = findRole(role => role.dbid == asker.dbid || role.name == asker.name);
                if (friend != null && !held.friends.Exists(f => f.dbid == friend.dbid))
                {
                    held.friends.Add(new SocialInfo { dbid = friend.dbid, name = friend.name, level = (uint)friend.level });
                }
                return null;
            case CmdEnum.FriendDel:
                held.friends.RemoveAll(f => f.dbid == ((SocialInfo)request).dbid);
                return null;
            case CmdEnum.OtherRoleInfo:
                RoleInfo askedFor = (RoleInfo)request;
                return findRole(role => role.dbid == askedFor.dbid) ?? askedFor;
            case CmdEnum.MapList:
                return new MapList { mapIDs = held.maps };
            case CmdEnum.PVPTargets:
                return held.pvpTargets;
            case CmdEnum.PVPTargets2:
                return held.pvpTargets2;
            case CmdEnum.PVPRecordList:
                return new PVPRecordList { pvpRecords = held.pvpRecords };
            case CmdEnum.PVPRecordList2:
                return new PVPRecordList { pvpRecords = held.pvpRecords2 };
            case CmdEnum.TopList:
                ProtoInt which = (ProtoInt)request;
                List<TopInfo> rows = m_seed.tops.GetValueOrDefault(which.param) ?? new List<TopInfo>();
                List<TopInfo> page = rows.Skip((which.param2 - 1) * TopPageSize).Take(TopPageSize).ToList();
                return new TopPage { topInfos = page, isFull = page.Count == TopPageSize, topType = which.param, page = which.param2 };
            case CmdEnum.SignInInfo:
                held.signIn.getFlag |= ((SignIn)request).getFlag;
                return held.signIn;
            case CmdEnum.Exchange:
                ExchangeInfo exchange = (ExchangeInfo)request;
                return new ItemList { items = { new Item { baseID = exchange.baseID, curCount = (uint)exchange.num } } };
            case CmdEnum.StoreCharge:
                int storeID = ((StoreChargeInfo)request).storeID;
                return new StoreChargeInfo { storeID = storeID, cpOrderID = "CP" + m_nextOrder++, singleRmbFen = m_seed.chargePrices.GetValueOrDefault(storeID) };
            default:
                return null;
        }
    }
}
