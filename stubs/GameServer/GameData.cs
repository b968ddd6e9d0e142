// Stand-in for the game's server (outside service, not available here): the catalogue, the players' state and one reply per endpoint.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class GameData
    {
        class Company
        {
            public int id;
            public string name, account, chief, zone, phone, ext, address, website, email, wechat, qq, weibo;
            public string[] shops, express, mails;
        }

        class Prize
        {
            public int id, companyId, tagId, fragments, value, amount, obtainedFragments, claims, reports;
            public string kind, title, description;
            public DateTime publish, expire;
        }

        class Card
        {
            public int id, owner;
            public Prize prize;
            public DateTime openedAt;
        }

        class Claim
        {
            public int owner;
            public Prize prize;
            public string code, contact, mobile, address, email;
            public long time;
        }

        class Player
        {
            public int id, logins, screenClicks, starClicks, shareCount;
            public string deviceNo, shareDay;
            public bool online;
            public Dictionary<int, int> fragments = new Dictionary<int, int>();
        }

        readonly string baseUrl, version;
        readonly int shareLimit;
        readonly int[] meteor;
        readonly DateTime start = DateTime.Now;
        readonly Dictionary<int, string> tags = new Dictionary<int, string> { { 1, "生活好物" }, { 2, "数码电子" }, { 3, "美食饮品" }, { 4, "休闲娱乐" }, { 5, "限量珍藏" } };
        readonly List<Company> companies = new List<Company>();
        readonly List<Prize> prizes = new List<Prize>();
        readonly List<Card> cards = new List<Card>();
        readonly List<Claim> claims = new List<Claim>();
        readonly Dictionary<int, Player> players = new Dictionary<int, Player>();
        Player lastPlayer;
        int nextCardId = 20001, openCount;

        static readonly HashSet<string> plain = new HashSet<string> {
            "/customerDevice/app/getDeviceId", "/customerCard/app/getRecentCardsList", "/customerCard/app/getHasOpenedCards",
            "/prize/app/getPrizeInfoById", "/customerCard/app/getPrizeFragmentCountByCondtion", "/prizeExchange/app/getEcRecord",
            "/entAccount/app/getAccInfoById", "/prizeExchange/app/getEcWay", "/report/app/reportPrize", "/app/getPrizeTag",
            "/accountlog/app/doLogoutRecord", "/accountlog/app/doLoginRecord", "/controlConfig/getConfigInfo" };
        static readonly HashSet<string> encrypted = new HashSet<string> {
            "/controlConfig/app/getConfigInfo", "/customerCard/app/getCustCardsByNum", "/customerCard/app/doOpenCardById",
            "/prizeExchange/app/getRecentPrizeList", "/prizeExchange/app/doUpdatePrizeInfo", "/customerCard/app/doSharePrizeInfo" };

        public GameData(string baseUrl, string version, int shareLimit, int[] meteor)
        {
            this.baseUrl = baseUrl;
            this.version = version;
            this.shareLimit = shareLimit;
            this.meteor = meteor;
            companies.Add(new Company { id = 1, name = "星宝文化传媒有限公司", account = "starbaby", chief = "张明", zone = "020", phone = "88886666", ext = "801",
                address = "广州市天河区星河路1号", website = "http://127.0.0.1/starbaby", email = "service@starbaby.example", wechat = "xingbao_gz", qq = "800012345",
                weibo = "http://127.0.0.1/weibo/starbaby", shops = new[] { "广州市天河区星河路1号星宝体验店" }, express = new[] { "广州市天河区星河路1号收发室" }, mails = new[] { "gift@starbaby.example" } });
            companies.Add(new Company { id = 2, name = "流星数码科技有限公司", account = "meteor", chief = "李华", zone = "0755", phone = "26668888", ext = "",
                address = "深圳市南山区科技园2号", website = "http://127.0.0.1/meteor", email = "hello@meteor.example", wechat = "meteor_tech", qq = "",
                weibo = "", shops = new string[0], express = new[] { "深圳市南山区科技园2号仓库" }, mails = new[] { "card@meteor.example" } });
            AddPrize("ad", "星宝果汁 新品上市", 1, 3, 1, 6, 0, "清爽果汁，买一送一。");
            AddPrize("chip", "蓝牙耳机", 2, 2, 3, 199, 10, "集齐3个碎片可兑换蓝牙耳机一副。");
            AddPrize("prize", "电影票", 1, 1, 1, 40, 20, "一张卡即可兑换电影票一张。");
            AddPrize("chip", "智能手环", 2, 2, 5, 299, 5, "集齐5个碎片可兑换智能手环一只。");
            AddPrize("ad", "流星手机 限时优惠", 2, 2, 1, 1999, 0, "新款手机，限时九折。");
            AddPrize("prize", "KTV欢唱券", 1, 4, 1, 88, 50, "一张卡即可兑换KTV欢唱券一张。");
            AddPrize("prize", "星宝限量公仔", 1, 5, 1, 128, 1, "限量一只，先领先得。");
        }

        void AddPrize(string kind, string title, int companyId, int tagId, int fragments, int value, int amount, string description)
        {
            prizes.Add(new Prize { id = prizes.Count + 1, kind = kind, title = title, companyId = companyId, tagId = tagId, fragments = fragments,
                value = value, amount = amount, description = description, publish = start.Date.AddDays(-7), expire = start.Date.AddDays(30 + prizes.Count).AddSeconds(-1) });
        }

        public bool Knows(string endpoint)
        {
            return plain.Contains(endpoint) || encrypted.Contains(endpoint);
        }

        /// <summary>One reply line for a known endpoint, built from the request and what earlier requests changed.</summary>
        public string Dispatch(string endpoint, JObject d, bool wasEncrypted)
        {
            if (encrypted.Contains(endpoint) && !wasEncrypted) return Reply("1000", "encrypted request expected", null);
            Prize prize = prizes.Find(p => p.id == Int(d, "prizeId"));
            Company company = companies.Find(c => c.id == Int(d, "enterAccId"));
            switch (endpoint)
            {
                case "/customerDevice/app/getDeviceId":
                    return GetDeviceId(d);
                case "/customerCard/app/getRecentCardsList":
                    return Ok(CardsOf(PlayerOf(d, "appId")).Where(c => c.prize == null).Select(c => c.id).ToArray());
                case "/controlConfig/app/getConfigInfo":
                case "/controlConfig/getConfigInfo": // the debug script JsonTest asks here, unencrypted
                    // Settings never set in the console: no data.
                    return Ok(meteor == null ? null : new { starFlySpeed = meteor[0], starFrequency = meteor[1], getStarTime = meteor[2] });
                case "/customerCard/app/getCustCardsByNum":
                {
                    Player player = PlayerOf(d, "appId");
                    int num = Math.Clamp(Int(d, "num"), 0, 100);
                    List<int> ids = new List<int>();
                    for (int i = 0; i < num; i++)
                    {
                        cards.Add(new Card { id = nextCardId, owner = player.id });
                        ids.Add(nextCardId++);
                    }
                    return Ok(ids.ToArray());
                }
                case "/customerCard/app/getHasOpenedCards":
                {
                    Player player = PlayerOf(d, "appId");
                    IEnumerable<Card> opened = CardsOf(player).Where(c => c.prize != null).OrderByDescending(c => c.openedAt).ThenByDescending(c => c.id);
                    int num = Int(d, "num");
                    return Ok((num > 0 ? opened.Take(num) : opened).Select(c => CardData(c, player)).ToArray());
                }
                case "/customerCard/app/doOpenCardById":
                {
                    Player player = PlayerOf(d, "appId");
                    Card card = CardsOf(player).FirstOrDefault(c => c.id == Int(d, "id"));
                    if (card == null) return Reply("1000", "no such card", null);
                    if (card.prize != null) return Reply("1005", "card already opened", CardData(card, player));
                    // The chosen category decides the prize; without one (or with an empty one) any prize still running.
                    List<Prize> running = prizes.Where(p => p.expire > DateTime.Now).ToList();
                    List<Prize> candidates = running.Where(p => p.tagId == Int(d, "tagId")).ToList();
                    if (candidates.Count == 0) candidates = running;
                    Open(card, candidates[openCount++ % candidates.Count], player);
                    return Ok(CardData(card, player));
                }
                case "/prize/app/getPrizeInfoById":
                    if (prize == null) return Reply("1000", "no such prize", null);
                    // The request names no player: the fragments are those of the player heard from last.
                    return Ok(new { prizeID = prize.id, enterAccId = prize.companyId, detailImgUrlList = new[] { Img("prize" + prize.id + "-1"), Img("prize" + prize.id + "-2") },
                        title = prize.title, userObtainFragments = lastPlayer == null ? 0 : Fragments(lastPlayer, prize), obtainFragments = prize.obtainedFragments,
                        obtainPrizeAmount = prize.claims, prizeFragments = prize.fragments, prizeValue = prize.value, publishTime = Date(prize.publish),
                        expireTime = Date(prize.expire), serverTime = Date(DateTime.Now), description = prize.description,
                        serialNumber = "XB" + prize.publish.ToString("yyyyMMdd") + prize.id.ToString("D4"), qrCode = Img("qr" + prize.id), qrCodeUrl = Img("qr" + prize.id) });
                case "/customerCard/app/getPrizeFragmentCountByCondtion":
                    return Ok(new { fragmentNum = prize == null ? 0 : Fragments(PlayerOf(d, "appId"), prize) });
                case "/prizeExchange/app/getEcRecord":
                    return Ok(claims.Where(c => c.prize == prize).Reverse().Select(c => new { contact = c.contact, exchangeTime = c.time.ToString(),
                        prizeCode = c.code, mobile = c.mobile, address = c.address, email = c.email }).ToArray());
                case "/entAccount/app/getAccInfoById":
                    if (company == null) return Reply("1000", "no such account", null);
                    return Ok(new { loginAccount = company.account, enterpriseName = company.name, businessNumber = "9144" + company.id.ToString("D14"), businessCountry = "中国",
                        businessProvince = "广东", address = company.address, chief = company.chief, phoneZoneNo = company.zone, phoneNo = company.phone, extendNo = company.ext,
                        email = company.email, website = company.website, wechatPublicNumber = company.wechat, qqNo = company.qq, microblog = company.weibo });
                case "/prizeExchange/app/getEcWay":
                    if (company == null) return Reply("1000", "no such account", null);
                    return Ok(new { PhysicalStoreExchange = company.shops.Select(a => new { address = a, phoneNo = company.zone + "-" + company.phone }).ToArray(),
                        ExpressExchange = company.express.Select(a => new { address = a, phoneNo = company.zone + "-" + company.phone }).ToArray(),
                        VirtualExchange = company.mails.Select(m => new { email = m }).ToArray() });
                case "/prizeExchange/app/getRecentPrizeList":
                {
                    Player player = PlayerOf(d, "appId");
                    int num = Int(d, "num");
                    IEnumerable<Claim> mine = claims.Where(c => c.owner == player.id).Reverse();
                    return Ok((num > 0 ? mine.Take(num) : mine).Select(c => new { prizeId = c.prize.id, picSrc = Img("prize" + c.prize.id + "-1"),
                        name = c.prize.title, prizeCode = c.code, enterAccId = c.prize.companyId }).ToArray());
                }
                case "/prizeExchange/app/doUpdatePrizeInfo":
                    return UpdatePrizeInfo(d, PlayerOf(d, "customerId"), prize);
                case "/report/app/reportPrize":
                    if (prize == null) return Reply("1000", "no such prize", null);
                    PlayerOf(d, "loginCustomerId");
                    prize.reports++;
                    return Reply("0", "reported (" + prize.reports + ")", null);
                case "/app/getPrizeTag":
                    return Ok(tags.Select(t => new { id = t.Key, tagValue = t.Value }).ToArray());
                case "/customerCard/app/doSharePrizeInfo":
                    return SharePrizeInfo(d, PlayerOf(d, "appId"));
                case "/accountlog/app/doLogoutRecord":
                {
                    Player player = PlayerOf(d, "loginCustomerId");
                    player.online = false;
                    player.screenClicks += Int(d, "clickScreanTimes");
                    player.starClicks += Int(d, "clickStarTimes");
                    return Reply("0", "logout recorded, clicks " + player.screenClicks + "/" + player.starClicks, null);
                }
                default: // "/accountlog/app/doLoginRecord"
                {
                    Player player = PlayerOf(d, "loginCustomerId");
                    player.online = true;
                    player.logins++;
                    return Reply("0", "login recorded (" + player.logins + ")", null);
                }
            }
        }

        string GetDeviceId(JObject d)
        {
            string deviceNo = (string)d["deviceNo"] ?? "";
            Player player = players.Values.FirstOrDefault(p => p.deviceNo == deviceNo);
            if (player == null)
            {
                player = PlayerOf(players.Keys.DefaultIfEmpty(0).Max() + 1);
                player.deviceNo = deviceNo;
            }
            int flag = UpdateFlag((string)d["version"], version);
            return Ok(new { id = player.id, version = version, downloadUrl = baseUrl + "/download/starbaby-" + version + ".apk", updateFlag = flag,
                updateContent = flag == 0 ? "暂无更新内容" : "新版本 " + version + " 已发布" });
        }

        /// <summary>0 = up to date, 1 = newer minor or patch (optional update), 2 = newer major (forced update).</summary>
        static int UpdateFlag(string client, string server)
        {
            int[] c = Parts(client), s = Parts(server);
            if (c == null || s == null) return 0;
            if (s[0] > c[0]) return 2;
            for (int i = 0; i < 3; i++)
            {
                if (s[i] != c[i]) return s[i] > c[i] ? 1 : 0;
            }
            return 0;
        }

        static int[] Parts(string v)
        {
            int[] parts = new int[3];
            string[] split = (v ?? "").Trim().Split('.');
            for (int i = 0; i < split.Length && i < 3; i++)
            {
                if (!int.TryParse(split[i], out parts[i])) return null;
            }
            return parts;
        }

        string UpdatePrizeInfo(JObject d, Player player, Prize prize)
        {
            if (prize == null || prize.kind == "ad") return Reply("1002", "这个奖品不能领取", null);
            if (claims.Any(c => c.owner == player.id && c.prize == prize)) return Reply("1005", "每个奖品只能领取一次", null);
            if (prize.expire <= DateTime.Now) return Reply("1005", "奖品已过期", null);
            if (prize.claims >= prize.amount) return Reply("1002", "奖品已经领完了", null);
            if (Fragments(player, prize) < prize.fragments) return Reply("1002", "碎片不足，还需要" + (prize.fragments - Fragments(player, prize)) + "个", null);
            if (string.IsNullOrEmpty((string)d["contact"]) || string.IsNullOrEmpty((string)d["mobile"])) return Reply("1002", "请填写联系人和电话", null);
            Claim claim = new Claim { owner = player.id, prize = prize, code = Guid.NewGuid().ToString("N"), contact = (string)d["contact"],
                mobile = (string)d["mobile"], address = (string)d["address"], email = (string)d["email"], time = DateTimeOffset.Now.ToUnixTimeMilliseconds() };
            claims.Add(claim);
            player.fragments[prize.id] -= prize.fragments;
            prize.claims++;
            return Reply("1001", "领取成功", new { prizeCode = claim.code });
        }

        string SharePrizeInfo(JObject d, Player player)
        {
            Prize prize = prizes.Find(p => p.id == Int(d, "sharePrizeId"));
            if (prize == null) return Reply("1000", "no such prize", null);
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            if (player.shareDay != today)
            {
                player.shareDay = today;
                player.shareCount = 0;
            }
            if (player.shareCount >= shareLimit)
            {
                // The client reads head.code only when data is present, so the refusal carries data too.
                return Reply("1201", "今天的分享次数已用完", new { fragmentNum = Fragments(player, prize), fragmentBaseNum = prize.fragments, id = 0, name = prize.title,
                    picSrc = Img("prize" + prize.id + "-1"), type = prize.kind == "ad" ? 0 : 1, enterAccId = prize.companyId, prizeId = prize.id, shareCount = player.shareCount });
            }
            player.shareCount++;
            // A share on channel shareChannel gives one opened card of the shared prize.
            Card card = new Card { id = nextCardId++, owner = player.id };
            cards.Add(card);
            Open(card, prize, player);
            JObject data = CardData(card, player);
            data["shareCount"] = player.shareCount;
            return Reply("0", "分享成功", data);
        }

        void Open(Card card, Prize prize, Player player)
        {
            card.prize = prize;
            card.openedAt = DateTime.Now;
            if (prize.kind != "ad")
            {
                player.fragments[prize.id] = Fragments(player, prize) + 1;
                prize.obtainedFragments++;
            }
        }

        JObject CardData(Card card, Player player)
        {
            Prize p = card.prize;
            if (p == null) return JObject.FromObject(new { id = card.id, type = 0 });
            return JObject.FromObject(new { fragmentBaseNum = p.fragments, fragmentNum = p.kind == "ad" ? 1 : Fragments(player, p), id = card.id, name = p.title,
                picSrc = Img("prize" + p.id + "-1"), prizeId = p.id, type = p.kind == "ad" ? 0 : 1, enterAccId = p.companyId });
        }

        Player PlayerOf(JObject d, string key)
        {
            return lastPlayer = PlayerOf(Int(d, key));
        }

        Player PlayerOf(int id)
        {
            // A player the server does not know yet (e.g. after a server restart) is taken on as new.
            if (!players.TryGetValue(id, out Player player))
            {
                players[id] = player = new Player { id = id };
            }
            return player;
        }

        IEnumerable<Card> CardsOf(Player player)
        {
            return cards.Where(c => c.owner == player.id);
        }

        static int Fragments(Player player, Prize prize)
        {
            return player.fragments.TryGetValue(prize.id, out int n) ? n : 0;
        }

        string Img(string name)
        {
            return baseUrl + "/img/" + name + ".png";
        }

        static string Date(DateTime t)
        {
            return t.ToString("yyyy-MM-dd HH:mm:ss");
        }

        static int Int(JObject d, string key)
        {
            JToken t = d[key];
            return t == null || t.Type == JTokenType.Null ? 0 : t.Type == JTokenType.String ? (int.TryParse((string)t, out int n) ? n : 0) : (int)t;
        }

        static string Ok(object data)
        {
            return Reply("0", "ok", data);
        }

        /// <summary>One line, code before msg; flat code/msg for the flat replies and the same in head for the head ones.</summary>
        static string Reply(string code, string msg, object data)
        {
            return JsonConvert.SerializeObject(new { code = code, msg = msg, head = new { code = code, msg = msg }, data = data });
        }
    }
}
