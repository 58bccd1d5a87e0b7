// Stand-in for the game's server, on 127.0.0.1. It keeps, from a seed JSON file, what each account
// holds (its role, bag, store entries, missions and sign-in days), and answers each command the
// client sends with what it holds: Login with NoticeRet (ret 0, and its clock), RoleList with the
// account's role (no vocations for a new account), RoleCreate with a new role built from the
// request, BagList, StoreList and MissionList with the account's, Exchange with the items made,
// SignInInfo with the month's sign-in (keeping the day a claim asks for), StoreCharge with a new
// order id and the store entry's price in fen from the seed, other requests with an echo of the
// command and body. It applies no game rules. It prints every request it receives (command and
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
    }

    /// <summary>What the seed file holds: the accounts, and the price in fen of each store entry bought with money.</summary>
    public class Seed
    {
        public Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        public Dictionary<int, int> chargePrices = new Dictionary<int, int>();
    }

    // A message's fields only: its properties are what the client works out from them.
    private static readonly JsonSerializerOptions s_json = new JsonSerializerOptions
    {
        IncludeFields = true,
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { info =>
        {
            foreach (JsonPropertyInfo property in info.Properties.Where(p => !(p.AttributeProvider is FieldInfo)).ToList())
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
                        string line = cmd + " " + (request == null ? "{}" : JsonSerializer.Serialize(request, type, s_json));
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
                RoleInfo asked = (RoleInfo)request;
                held.role = new RoleInfo { dbid = m_nextDbid++, name = asked.name, level = 1, vocations = asked.vocations };
                m_seed.accounts[account] = held;
                return held.role;
            case CmdEnum.BagList:
                return new ItemList { items = held.bag };
            case CmdEnum.StoreList:
                return new StoreItemList { items = held.storeItems };
            case CmdEnum.MissionList:
                return new MissionList { missions = held.missions };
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
