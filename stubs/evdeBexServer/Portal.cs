// Stand-in for the store's web portal: plain pages and the catalogue's files over HTTP on 127.0.0.1:8420.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using CALVIVO.Common;
using LitJson;

namespace evdeBexServer
{
    static class Portal
    {
        public const string Web = "http://127.0.0.1:8420";

        // A 1x1 white PNG, every picture's placeholder
        static readonly byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAAAAAA6fptVAAAACklEQVR42mP4DwABAQEAHLCMmQAAAABJRU5ErkJggg==");
        static readonly Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();

        public static string FileUrl(string name)
        {
            return Web + "/files/" + name;
        }

        public static void Start()
        {
            // Each resource has a cover, one gallery picture and its download
            foreach (JsonData item in Program.Catalogue)
            {
                string id = Program.Get(item, "resourceId"), file = Program.Get(item, "file");
                files[id + ".png"] = files[id + "_1.png"] = png;
                files[file] = file.EndsWith(".zip") ? Zip(Program.Get(item, "resourceName")) : Encoding.ASCII.GetBytes("placeholder video");
            }
            // Each update's package on the portal: a stand-in installer for the program, a stand-in firmware file for the headset
            foreach (JsonData update in Program.Updates)
            {
                string version = Program.Get(update, "version"), file = Program.Get(update, "file");
                update["url"] = FileUrl(file);
                files[file] = Program.Get(update, "productId") == ((int)UpdateType.ProgramUpdate).ToString()
                    ? Package(("setup.bat", Encoding.ASCII.GetBytes("@echo off\r\necho Program update " + version + ": a stand-in installer, it installs nothing.\r\npause\r\n")))
                    : Package(("firmware.bin", Encoding.ASCII.GetBytes("Headset firmware " + version + " (stand-in)\r\n")));
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, 8420);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient c = listener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(_ => Serve(c));
                }
            }) { IsBackground = true }.Start();
        }

        // A program as the client installs it: autoRun.json names the file to run
        static byte[] Zip(string name)
        {
            return Package(("autoRun.json", Encoding.ASCII.GetBytes("{\"autoRun\":\"\\\\run.bat\",\"logo\":\"\\\\logo.png\",\"parameters\":\"\"}")),
                ("run.bat", Encoding.ASCII.GetBytes("@echo off\r\necho " + name + " (stand-in program)\r\npause\r\n")),
                ("logo.png", png));
        }

        // A zip of the given files
        static byte[] Package(params (string name, byte[] data)[] entries)
        {
            MemoryStream ms = new MemoryStream();
            using (ZipArchive zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            {
                foreach (var entry in entries)
                {
                    using (Stream s = zip.CreateEntry(entry.name).Open())
                    {
                        s.Write(entry.data, 0, entry.data.Length);
                    }
                }
            }
            return ms.ToArray();
        }

        // One GET per connection; "Range: bytes=N-" gets 206 with the rest of the file
        static void Serve(TcpClient c)
        {
            try
            {
                using (c)
                {
                    NetworkStream s = c.GetStream();
                    StreamReader reader = new StreamReader(s, Encoding.ASCII);
                    string[] request = (reader.ReadLine() ?? "").Split(' ');
                    string target = request.Length > 1 ? request[1] : "/", line;
                    long from = -1;
                    while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                    {
                        if (line.StartsWith("Range: bytes=", StringComparison.OrdinalIgnoreCase))
                        {
                            long.TryParse(line.Substring(13).Split('-')[0], out from);
                        }
                    }
                    Console.WriteLine("http " + target + (from >= 0 ? " from " + from : ""));

                    string path = target.Split('?')[0], query = target.Substring(path.Length).TrimStart('?');
                    string status = "200 OK", type = "text/html; charset=utf-8", range = "";
                    byte[] body;
                    int offset = 0;
                    if (path.StartsWith("/files/") && files.TryGetValue(path.Substring(7), out body))
                    {
                        type = path.EndsWith(".png") ? "image/png" : "application/octet-stream";
                        if (from >= body.Length)
                        {
                            status = "416 Range Not Satisfiable";
                            range = "Content-Range: bytes */" + body.Length + "\r\n";
                            body = new byte[0];
                        }
                        else if (from >= 0)
                        {
                            status = "206 Partial Content";
                            range = "Content-Range: bytes " + from + "-" + (body.Length - 1) + "/" + body.Length + "\r\n";
                            offset = (int)from;
                        }
                    }
                    else if (path == "/home")
                    {
                        body = Page("Catalogue", "");
                    }
                    else if (path == "/search")
                    {
                        // The client sends the key URL-encoded, then upper-cased
                        string key = query.StartsWith("key=") ? Uri.UnescapeDataString(query.Substring(4).Replace('+', ' ')) : "";
                        body = Page("Search: " + key, key);
                    }
                    else if (path == "/order")
                    {
                        body = Html("Order", "<p>This purchase can't be paid here: billing is a stand-in that answers unpaid.</p>");
                    }
                    else
                    {
                        // Includes /detail, which the client's store view intercepts
                        status = "404 Not Found";
                        body = Html("Not found", "");
                    }
                    string head = "HTTP/1.1 " + status + "\r\nContent-Type: " + type + "\r\nContent-Length: " + (body.Length - offset) + "\r\n" + range
                        + "Accept-Ranges: bytes\r\nConnection: close\r\n\r\n";
                    byte[] headBytes = Encoding.ASCII.GetBytes(head);
                    s.Write(headBytes, 0, headBytes.Length);
                    s.Write(body, offset, body.Length - offset);
                    if (path.StartsWith("/files/") && body.Length > offset)
                    {
                        // Every file response runs to the file's end
                        Program.Downloaded(Web + path);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("!! http " + ex.Message);
            }
        }

        // The resources whose name holds key (all for an empty key), each linked to its detail
        static byte[] Page(string title, string key)
        {
            StringBuilder b = new StringBuilder("<ul>");
            foreach (JsonData item in Program.Catalogue)
            {
                string id = Program.Get(item, "resourceId"), name = Program.Get(item, "resourceName");
                if (name.IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    b.Append("<li><a href=\"" + Web + "/detail?resourcesId=" + id + "\"><img src=\"" + FileUrl(id + ".png") + "\" width=\"48\" height=\"48\"> "
                        + WebUtility.HtmlEncode(name) + "</a> " + WebUtility.HtmlEncode(Program.Get(item, "smallIntroduce")) + "</li>");
                }
            }
            return Html(title, b.Append("</ul>").ToString());
        }

        static byte[] Html(string title, string content)
        {
            title = WebUtility.HtmlEncode(title);
            return Encoding.UTF8.GetBytes("<html><head><meta charset=\"utf-8\"><title>" + title + "</title></head><body><h1>" + title + "</h1>" + content + "</body></html>");
        }
    }
}
