// Stand-in for the headset's local service: answers the client's packets, one JSON line each, on 127.0.0.1:9400.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using CALVIVO.Common;
using LitJson;

namespace evdeBexServer
{
    class Program
    {
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        // The store's resources, and the newest version of each product the client checks for updates
        public static JsonData Catalogue, Updates;

        // The client's local resource records, kept in a file beside the exe with the updates installed here
        static readonly string recordsPath = Path.Combine(Dir, "localres.json");
        static readonly List<JsonData> records = new List<JsonData>();
        // Installed version by productId: the program's once its package is downloaded whole, the headset's firmware once updated
        static JsonData installed = JsonMapper.ToObject("{}");
        // Favourites: collectId, resourceId, collectionType
        static readonly List<string[]> favourites = new List<string[]>();
        static int lastCollectId;

        static readonly object sync = new object();
        // The last client connected, which gets the unsolicited CLOSE_APP
        static StreamWriter client;
        static Process running;

        static void Main()
        {
            JsonData catalogue = JsonMapper.ToObject(File.ReadAllText(Path.Combine(Dir, "catalogue.json")));
            Catalogue = catalogue["resources"];
            Updates = catalogue["updates"];
            if (File.Exists(recordsPath))
            {
                JsonData saved = JsonMapper.ToObject(File.ReadAllText(recordsPath));
                foreach (JsonData record in saved["records"])
                {
                    records.Add(record);
                }
                installed = saved["installed"];
            }
            Portal.Start();
            TcpListener listener = new TcpListener(IPAddress.Loopback, 9400);
            listener.Start();
            Console.WriteLine("Service on 127.0.0.1:9400, portal on " + Portal.Web);
            while (true)
            {
                TcpClient c = listener.AcceptTcpClient();
                new Thread(() => Serve(c)) { IsBackground = true }.Start();
            }
        }

        static void Serve(TcpClient c)
        {
            NetworkStream stream = c.GetStream();
            StreamReader reader = new StreamReader(stream, new UTF8Encoding(false));
            StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
            lock (sync)
            {
                client = writer;
            }
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    Console.WriteLine("<- " + line);
                    try
                    {
                        JsonData packet = JsonMapper.ToObject(line);
                        lock (sync)
                        {
                            Send(writer, packet["packet_id"], (PacketType)int.Parse(packet["packet_type"].ToString()), Answer(packet));
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("!! " + ex.Message);
                    }
                }
            }
            catch (IOException)
            {
            }
        }

        static void Send(StreamWriter writer, JsonData id, PacketType type, JsonData message)
        {
            JsonData packet = new JsonData();
            packet["packet_id"] = id;
            packet["packet_type"] = (int)type;
            packet["packet_message"] = message;
            string line = packet.ToJson();
            Console.WriteLine("-> " + line);
            try
            {
                writer?.WriteLine(line);
            }
            catch (IOException)
            {
            }
        }

        // The packet_message of the reply, always with a status
        static JsonData Answer(JsonData packet)
        {
            JsonData m = packet["packet_message"];
            JsonData r = new JsonData();
            r["status"] = "1";
            // The catalogue entry asked about: the price request names it resourceId, the others resourcesId
            JsonData item = Find(Get(m, "resourcesId") + Get(m, "resourceId"));
            switch ((PacketType)int.Parse(packet["packet_type"].ToString()))
            {
                case PacketType.LOGIN:
                    // Sign-in is a stand-in: any name and password are accepted
                    r["resCode"] = "0";
                    r["userId"] = "1";
                    r["userName"] = Get(m, "loginName");
                    break;
                case PacketType.HOMEPAGE_ADDRESS:
                    r["homepage"] = Portal.Web + "/home";
                    break;
                case PacketType.SEARCH_WEB_RESOURCES:
                    r["searchPage"] = Portal.Web + "/search?key=" + Get(m, "searchKey");
                    break;
                case PacketType.WEB_RESOURCE_ORDER:
                    r["orderPage"] = Portal.Web + "/order?bizId=" + Get(m, "bizId");
                    break;
                case PacketType.WEB_RESOURCE_INFO:
                    if (item == null)
                    {
                        r["status"] = "14";
                        r["resDesc"] = "No such resource.";
                        break;
                    }
                    Detail(item, r);
                    break;
                case PacketType.WEB_RESOURCE_PRICE:
                    // Never free for a limited time, never discounted
                    r["isFree"] = item != null ? item["isFree"] : "0";
                    r["originalPrice"] = item != null ? item["originalPrice"] : 0;
                    r["sellingPrice"] = 0;
                    r["freeLimitStartTime"] = r["freeLimitEndTime"] = "2000-01-01 00:00:00";
                    r["surplusFreeNumbers"] = "0";
                    r["discountStartTime"] = r["discountEndTime"] = "";
                    break;
                case PacketType.DOWNLOAD:
                    r["original"] = m;
                    // Billing is a stand-in that answers unpaid
                    if (item == null || Get(item, "isFree") != "0")
                    {
                        r["status"] = "0";
                        r["resDesc"] = "Not paid.";
                        break;
                    }
                    r["url"] = Portal.FileUrl(Get(item, "file"));
                    r["resourcePlayType"] = item["parameters"];
                    break;
                case PacketType.ADD_FAVORATE:
                    string[] fav = favourites.Find(f => f[1] == Get(m, "sourceId"));
                    if (fav == null)
                    {
                        fav = new[] { (++lastCollectId).ToString(), Get(m, "sourceId"), Get(m, "collectionType") };
                        favourites.Add(fav);
                    }
                    r["collectId"] = fav[0];
                    break;
                case PacketType.REMOVE_FAVORATE:
                    favourites.RemoveAll(f => Array.IndexOf(Get(m, "collectIds").Split(','), f[0]) >= 0);
                    r["resCode"] = "0";
                    break;
                case PacketType.FAVORATE_LIST:
                    List<string[]> kind = favourites.FindAll(f => f[2] == Get(m, "collectionType"));
                    int size = int.Parse(Get(m, "pageSize")), page = Math.Max(1, int.Parse(Get(m, "currPage")));
                    JsonData list = NewArray();
                    for (int i = (page - 1) * size; i < kind.Count && i < page * size; i++)
                    {
                        JsonData f = new JsonData(), res = Find(kind[i][1]);
                        f["resourcesId"] = kind[i][1];
                        f["resourcesName"] = Get(res, "resourceName");
                        f["resourcesIcon"] = Portal.FileUrl(kind[i][1] + ".png");
                        f["smallIntro"] = Get(res, "smallIntroduce");
                        list.Add(f);
                    }
                    r["dataList"] = list;
                    r["pageSize"] = size;
                    r["total"] = kind.Count;
                    break;
                case PacketType.LOCAL_RESOURCES:
                    // Installed records when InstallFinished is asked, the unfinished ones otherwise
                    string status = Get(m, "downloadStatus"), typeId = Get(m, "typeId");
                    JsonData found = NewArray();
                    foreach (JsonData record in records)
                    {
                        if ((Get(record, "status") == "InstallFinished") == (status == "InstallFinished")
                            && (typeId == "0" || typeId == "" || Get(record, "typeId") == typeId))
                        {
                            found.Add(record);
                        }
                    }
                    r["list"] = found;
                    r["downloadStatus"] = status;
                    r["typeId"] = typeId;
                    break;
                case PacketType.ADD_LOCALRES:
                    records.RemoveAll(rec => SameRecord(rec, m));
                    records.Add(m);
                    SaveRecords();
                    break;
                case PacketType.REMOVE_RES:
                    records.RemoveAll(rec => SameRecord(rec, m));
                    SaveRecords();
                    break;
                case PacketType.RUN_APP:
                    try
                    {
                        Process p = Process.Start(new ProcessStartInfo(Get(m, "downloadUrl")) { UseShellExecute = true });
                        if (p != null)
                        {
                            running = p;
                            p.EnableRaisingEvents = true;
                            p.Exited += Exited;
                        }
                    }
                    catch (Exception ex)
                    {
                        r["status"] = "0";
                        r["resDesc"] = ex.Message;
                    }
                    break;
                case PacketType.CLOSE_APP:
                    Process closing = running;
                    running = null;
                    try
                    {
                        closing?.Kill();
                    }
                    catch (Exception)
                    {
                    }
                    break;
                case PacketType.DEVICE_INFO:
                    // One stand-in headset, connected
                    JsonData info = new JsonData();
                    info["deviceName"] = "Stand-in Headset";
                    info["DeviceSN"] = "SN-0000-0001";
                    info["USBStatus"] = info["MonitorStatus"] = "Connected";
                    string firmware = Get(installed, ((int)UpdateType.MonitorFirmwareUpdate).ToString());
                    info["FirmwareVersion"] = firmware != "" ? firmware : "1.0.0";
                    info["Resolution"] = "2560x1440";
                    info["Frequency"] = "60Hz";
                    info["UpdateType"] = ((int)UpdateType.MonitorFirmwareUpdate).ToString();
                    JsonData device = new JsonData();
                    device["type"] = "1";
                    device["info"] = info;
                    r["list"] = NewArray();
                    r["list"].Add(device);
                    break;
                case PacketType.UKEY_INFO:
                    r["list"] = NewArray();
                    break;
                case PacketType.CHECK_UPDATE:
                    // For each item, the catalogue's entry when it is newer than the version asked about and the one installed here
                    r["items"] = NewArray();
                    foreach (JsonData asked in m["items"])
                    {
                        foreach (JsonData update in Updates)
                        {
                            string version = Get(update, "version");
                            if (Get(update, "productId") == Get(asked, "productId") && Get(update, "sellersId") == Get(asked, "sellersId")
                                && Newer(version, Get(asked, "version")) && Newer(version, Get(installed, Get(update, "productId"))))
                            {
                                r["items"].Add(update);
                            }
                        }
                    }
                    r["original"] = m;
                    break;
                case PacketType.START_UPDATE:
                    // The stand-in headset takes the offered firmware
                    Install(((int)UpdateType.MonitorFirmwareUpdate).ToString(), null);
                    break;
                case PacketType.LOGOUT:
                case PacketType.RUN_MIRROR:
                case PacketType.CLOSE_MIRROR:
                case PacketType.SET_DEVICE:
                    break;
                default:
                    r["status"] = "0";
                    break;
            }
            return r;
        }

        // WEB_RESOURCE_INFO: the catalogue entry with its local state
        static void Detail(JsonData item, JsonData r)
        {
            string id = Get(item, "resourceId");
            JsonData d = new JsonData();
            foreach (string key in new[] { "resourceId", "resourceName", "columnId", "smallIntroduce", "longIntroduce", "fileSize", "createTime", "parameters", "insideVersion" })
            {
                d[key] = item[key];
            }
            JsonData record = records.Find(rec => Get(rec, "resId") == id);
            d["coverImgUrl"] = Portal.FileUrl(id + ".png");
            d["downloadUrl"] = record != null ? Get(record, "downloadUrl") : Portal.FileUrl(Get(item, "file"));
            d["status"] = record != null ? Get(record, "status") : "NotDownloaded";
            d["isUpdate"] = "0";
            d["isCollection"] = favourites.Find(f => f[1] == id)?[0] ?? "0";
            d["isBuy"] = "0";
            r["detail"] = d;
            r["focusImgList"] = NewArray();
            r["focusImgList"].Add(Portal.FileUrl(id + "_1.png"));
            r["languageList"] = item["languageList"];
            r["tagList"] = item["tagList"];
        }

        // Records are matched by resId, or by downloadUrl when resId is empty
        static bool SameRecord(JsonData record, JsonData m)
        {
            return Get(m, "resId") != "" ? Get(record, "resId") == Get(m, "resId") : Get(record, "downloadUrl") == Get(m, "downloadUrl");
        }

        static void SaveRecords()
        {
            JsonData all = NewArray(), saved = new JsonData();
            records.ForEach(rec => all.Add(rec));
            saved["records"] = all;
            saved["installed"] = installed;
            File.WriteAllText(recordsPath, saved.ToJson());
        }

        // The portal sent the last byte of the file at url: a program update counts as installed
        public static void Downloaded(string url)
        {
            lock (sync)
            {
                Install(((int)UpdateType.ProgramUpdate).ToString(), url);
            }
        }

        // Records the catalogue's version of productId (the one whose package is at url, when given) as installed
        static void Install(string productId, string url)
        {
            foreach (JsonData update in Updates)
            {
                if (Get(update, "productId") == productId && (url == null || Get(update, "url") == url))
                {
                    installed[productId] = update["version"];
                    SaveRecords();
                }
            }
        }

        // Whether version a is newer than b: their numbers compared in turn, any prefix such as "V" aside
        static bool Newer(string a, string b)
        {
            MatchCollection x = Regex.Matches(a, @"\d+"), y = Regex.Matches(b, @"\d+");
            for (int i = 0; i < Math.Max(x.Count, y.Count); i++)
            {
                long p = i < x.Count ? long.Parse(x[i].Value) : 0, q = i < y.Count ? long.Parse(y[i].Value) : 0;
                if (p != q)
                {
                    return p > q;
                }
            }
            return false;
        }

        // The started program ended by itself: tell the client
        static void Exited(object sender, EventArgs e)
        {
            lock (sync)
            {
                if (sender == running)
                {
                    running = null;
                    Send(client, 0, PacketType.CLOSE_APP, new JsonData { ["status"] = "1" });
                }
            }
        }

        public static JsonData Find(string id)
        {
            foreach (JsonData item in Catalogue)
            {
                if (Get(item, "resourceId") == id)
                {
                    return item;
                }
            }
            return null;
        }

        public static string Get(JsonData m, string key)
        {
            return m != null && m.IsObject && m.ContainsKey(key) && m[key] != null ? m[key].ToString() : "";
        }

        public static JsonData NewArray()
        {
            JsonData a = new JsonData();
            a.SetJsonType(JsonType.Array);
            return a;
        }
    }
}
