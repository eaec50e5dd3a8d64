// Stand-in for the game server: takes POST /GQ/ on 127.0.0.1 and answers each request with the reply class it names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    /// <summary>
    /// Thrown by a handler to answer with bResult false and the top-level error code nKind.
    /// </summary>
    public class ServerError : Exception
    {
        public readonly int Kind;
        public ServerError(int kind) : base("server error " + kind) { Kind = kind; }
    }

    /// <summary>
    /// Undoes the client's encoding (zip, then cipher hex, then JSON {"Msg": message}), finds the
    /// request class by MSGHeader.nCmd, fills it with Protocol's own DeserializeField, and answers
    /// with request.ResponseProtocol(): bResult true, nTimeStamp now, the request's fields copied
    /// where the names match, then the type's handler if it has one. Accounts live in memory.
    /// </summary>
    public partial class Server : IDisposable
    {
        /// <summary>
        /// Given to the client in the version reply; it quits when this is above its own.
        /// </summary>
        public int MajorVersion = VersionHelper.ClientMajorVersion;
        public int InfozVersion = 1;
        /// <summary>
        /// The bundles LoginUI's LoadingSequence downloads (ResourceManager's names and counts), with their versions.
        /// </summary>
        public readonly Dictionary<string, int> BundleVersions = new Dictionary<string, int>();
        /// <summary>
        /// Extra work per request type, run on the reply after the generic fill; throw ServerError to fail.
        /// </summary>
        public readonly Dictionary<Type, Action<Protocol, Protocol>> Handlers = new Dictionary<Type, Action<Protocol, Protocol>>();
        /// <summary>
        /// Accounts by login key, made at the first login.
        /// </summary>
        public readonly Dictionary<string, _PCInfo> Accounts = new Dictionary<string, _PCInfo>();

        readonly Dictionary<int, Type> requestTypes = new Dictionary<int, Type>();
        readonly object gate = new object();
        TcpListener listener;

        public int Port { get; private set; }

        public Server(int port = 0)
        {
            Port = port;
            foreach (Type t in typeof(Protocol).Assembly.GetTypes())
            {
                if (!t.Name.StartsWith("MSGCM_") || !typeof(Protocol).IsAssignableFrom(t) || t.IsAbstract || t.GetConstructor(Type.EmptyTypes) == null)
                    continue;
                try
                {
                    _MSGHeader header = HeaderOf((Protocol)Activator.CreateInstance(t));
                    if (header != null && !requestTypes.ContainsKey(header.nCmd))
                        requestTypes[header.nCmd] = t;
                }
                catch (Exception)
                {
                    // A request whose construction needs the running game is left out of the map.
                }
            }
            string[] bundles = { "Infoz3", "Fonts", "MainMenuPrefabs", "CardAtlas", "Sounds", "BGMs", "PlaneIcons", "GirlEventBGs",
                "BossCutScenes", "EnemyModels", "MidBossModels", "PackagePopupImage", "PackagePopupImage_ko", "ActiveSkills",
                "BulletModels", "Bullets", "Effects", "Enemies", "EnemySkills" };
            foreach (string name in bundles)
                BundleVersions[name] = 1;
            for (int i = 0; i < 2; i++) BundleVersions[string.Format("BossModels{0:00}", i)] = 1;
            for (int i = 1; i <= 4; i++) BundleVersions[string.Format("BG{0:00}", i)] = 1;
            for (int i = 0; i < 5; i++) BundleVersions[string.Format("GirlTextures{0:00}", i)] = 1;
            for (int i = 0; i < 29; i++) BundleVersions[string.Format("PlayerModels{0:00}", i)] = 1;

            Handlers[typeof(MSGCM_ServerInfo)] = ServerInfo;
            Handlers[typeof(MSGCM_Version)] = Version;
            Handlers[typeof(MSGCM_Login)] = Login;
            AddAccountHandlers();
            AddEconomyHandlers();
            AddModeHandlers();
            AddBattleHandlers();
            AddSocialHandlers();
        }

        /// <summary>
        /// Starts listening on 127.0.0.1; Port then holds the port in use.
        /// </summary>
        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task.Run(AcceptLoop);
        }

        public void Stop()
        {
            if (listener != null)
                listener.Stop();
            listener = null;
        }

        public void Dispose() { Stop(); }

        public static long Now() { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }

        /// <summary>
        /// The account whose session the request's header carries, or null.
        /// </summary>
        public _PCInfo AccountOf(Protocol request)
        {
            _MSGHeader header = HeaderOf(request);
            foreach (_PCInfo pc in Accounts.Values)
            {
                if (header != null && !string.IsNullOrEmpty(header.szSession0) && pc.m_Data.szSession0 == header.szSession0)
                    return pc;
            }
            return null;
        }

        /// <summary>
        /// Answers one message {"MSGHeader": ..., "m_Data": ...} with the reply message, unencoded.
        /// </summary>
        public IDictionary Answer(IDictionary msg)
        {
            IDictionary header = msg["MSGHeader"] as IDictionary;
            int cmd = header == null ? 0 : Convert.ToInt32(header["nCmd"]);
            Type type;
            if (!requestTypes.TryGetValue(cmd, out type))
                return ErrorReply(cmd + 1, -1);
            Protocol request = (Protocol)Activator.CreateInstance(type);
            request.DeserializeField(msg);
            Protocol reply = request.ResponseProtocol();
            if (reply == null)
                return ErrorReply(cmd + 1, -1);
            _MSGHeader replyHeader = HeaderOf(reply);
            IDictionary copy = request.SerializeField();
            copy.Remove("MSGHeader");
            try
            {
                reply.DeserializeField(copy);
            }
            catch (Exception)
            {
                // Same names with other shapes are not copied.
            }
            Action<Protocol, Protocol> handler;
            lock (gate)
            {
                Me = AccountOf(request);
                string before = Me == null ? null : MiniJSON.Json.Serialize(Me.SerializeField());
                try
                {
                    if (Handlers.TryGetValue(type, out handler))
                        handler(request, reply);
                }
                catch (ServerError e)
                {
                    return ErrorReply(replyHeader.nCmd, e.Kind);
                }
                replyHeader.bResult = true;
                replyHeader.nTimeStamp = Now();
                IDictionary result = reply.SerializeField();
                if (Me != null)
                    AttachAccount(result, before);
                return result;
            }
        }

        /// <summary>
        /// Answers one request body as the client sends it, encoded as the client decodes it.
        /// </summary>
        public byte[] Answer(byte[] body)
        {
            string text = Cryptography.Decrypt(Encoding.UTF8.GetString(Zlib.Unzip(body)));
            IDictionary msg = ((IDictionary)MiniJSON.Json.Deserialize(text))["Msg"] as IDictionary;
            string reply = MiniJSON.Json.Serialize(Answer(msg));
            return Zlib.Zip(Encoding.UTF8.GetBytes(Cryptography.Encrypt(reply)));
        }

        static IDictionary ErrorReply(int cmd, int kind)
        {
            Dictionary<string, object> header = new Dictionary<string, object>();
            header["nCmd"] = (long)cmd;
            header["bResult"] = false;
            header["nTimeStamp"] = Now();
            Dictionary<string, object> reply = new Dictionary<string, object>();
            reply["MSGHeader"] = header;
            reply["nKind"] = (long)kind;
            return reply;
        }

        static _MSGHeader HeaderOf(Protocol p)
        {
            FieldInfo f = p.GetType().GetField("MSGHeader");
            return f == null ? null : f.GetValue(p) as _MSGHeader;
        }

        // One server in the list: this one, alive now.
        void ServerInfo(Protocol request, Protocol reply)
        {
            MSGSM_ServerInfo r = (MSGSM_ServerInfo)reply;
            long now = Now();
            Dictionary<string, object> info = new Dictionary<string, object>();
            info["nIdx"] = 1L;
            info["szServerName"] = ServerKey.serverKey + "_Local";
            info["szIP"] = "127.0.0.1";
            info["szURL"] = "127.0.0.1";
            info["nPort"] = (long)Port;
            info["KeepAlive"] = now;
            _ServerInfo server = new _ServerInfo();
            server.DeserializeField(info);
            r.m_Data.nServerTime = now;
            r.m_Data.ServerList.Clear();
            r.m_Data.ServerList.Add(server);
        }

        void Version(Protocol request, Protocol reply)
        {
            MSGSM_Version r = (MSGSM_Version)reply;
            r.m_Data.GlobalData.nMajorVersion = MajorVersion;
            r.m_Data.GlobalData.nInfozVersion = InfozVersion;
            int idx = 0;
            foreach (KeyValuePair<string, int> bundle in BundleVersions)
            {
                MSGSM_Version._AssetBundleData data = new MSGSM_Version._AssetBundleData();
                data.nIdx = idx++;
                data.szName = bundle.Key;
                data.nVersion = bundle.Value;
                r.m_Data.AssetBundleData[bundle.Key] = data;
            }
        }

        /// <summary>
        /// The account of the request being answered (null before login); handlers change it in place.
        /// </summary>
        protected _PCInfo Me;

        // A reply whose m_Data has an m_PCInfo gets the account; any other reply gets it as m_Data.m_PCInfo
        // when the request changed the account, which Protocol.PostProcess reads into the user data.
        void AttachAccount(IDictionary result, string before)
        {
            IDictionary data = result["m_Data"] as IDictionary;
            bool changed = MiniJSON.Json.Serialize(Me.SerializeField()) != before;
            if (data == null ? !changed : !data.Contains("m_PCInfo") && !changed)
                return;
            if (data == null)
                result["m_Data"] = data = new Dictionary<string, object>();
            Me.m_Data.NowDate4STP = Now();
            data["m_PCInfo"] = Me.SerializeField();
        }

        // The account of the login key (made on first use) with a fresh session.
        void Login(Protocol request, Protocol reply)
        {
            MSGCM_Login._Data req = ((MSGCM_Login)request).m_Data;
            _PCInfo pc;
            if (!Accounts.TryGetValue(req.szLoginKey, out pc))
            {
                pc = new _PCInfo();
                pc.nIdx = Accounts.Count + 1;
                pc._id = Guid.NewGuid().ToString("N").Substring(0, 24);
                pc.szLoginKey = req.szLoginKey;
                pc.szChannelName = req.szChannelName;
                pc.nMakeCharaterTime = Now();
                pc.m_Data.nLevel = 1;
                pc.m_Data.nSTPTime = Now();
                for (int i = 0; i < 5; i++)
                    pc.m_PlayerCardIdxDeckz["Deck" + i] = new List<int>();
                Accounts[req.szLoginKey] = pc;
                Starter(pc);
            }
            List<_Gift> gifts = Attend(pc);
            Stamina(pc);
            pc.m_Data.szSession0 = Guid.NewGuid().ToString("N");
            pc.m_Data.szSession1 = Guid.NewGuid().ToString("N");
            pc.m_Data.NowDate4STP = Now();
            pc.m_Data.nLastRecvTime = Now();
            ((MSGSM_Login)reply).m_Data.m_PCInfo = pc;
            ((MSGSM_Login)reply).m_Data.Giftz = gifts;
        }

        async Task AcceptLoop()
        {
            TcpListener l = listener;
            while (l != null && l == listener)
            {
                TcpClient client;
                try
                {
                    client = await l.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Serve(client));
            }
        }

        // One HTTP exchange: POST /GQ/ with a Content-Length body; the connection is closed after the answer.
        void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    string head = ReadHead(stream);
                    string[] lines = head.Split(new[] { "\r\n" }, StringSplitOptions.None);
                    string[] requestLine = lines[0].Split(' ');
                    int length = 0;
                    foreach (string line in lines)
                    {
                        if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                            length = int.Parse(line.Substring(15).Trim());
                    }
                    byte[] body = new byte[length];
                    for (int read = 0; read < length; )
                    {
                        int n = stream.Read(body, read, length - read);
                        if (n <= 0)
                            throw new IOException("body cut short");
                        read += n;
                    }
                    if (requestLine.Length < 2 || requestLine[0] != "POST" || requestLine[1] != "/GQ/")
                        Write(stream, "404 Not Found", new byte[0]);
                    else
                        Write(stream, "200 OK", Answer(body));
                }
                catch (Exception e)
                {
                    try { Write(stream, "500 Internal Server Error", Encoding.UTF8.GetBytes(e.Message)); } catch (Exception) { }
                }
            }
        }

        static string ReadHead(Stream stream)
        {
            StringBuilder sb = new StringBuilder();
            while (!sb.ToString().EndsWith("\r\n\r\n"))
            {
                int b = stream.ReadByte();
                if (b < 0)
                    throw new IOException("request cut short");
                sb.Append((char)b);
            }
            return sb.ToString();
        }

        static void Write(Stream stream, string status, byte[] body)
        {
            string head = "HTTP/1.1 " + status + "\r\nContent-Type: text/json\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
            byte[] h = Encoding.ASCII.GetBytes(head);
            stream.Write(h, 0, h.Length);
            stream.Write(body, 0, body.Length);
            stream.Flush();
        }
    }
}
