// Stand-in for the outside servers that the app downloads from: the group's web host, the news
// feed and Twitter's Atom search. One small HTTP server on loopback, used as the proxy, serves
// <root>/<host>/<path> and answers 404 for a missing file. search.twitter.com/search.atom keeps an
// Atom store of tweets and answers with the newest entries whose title holds q, at most rpp.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;

namespace Stubs
{
    public class WebServer : IDisposable
    {
        private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly string root;

        public WebServer(string root)
        {
            this.root = root;
            listener.Start();
            Url = new Uri("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/");
            new Thread(Listen) { IsBackground = true }.Start();
        }

        public Uri Url { get; private set; }

        public void Dispose()
        {
            listener.Stop();
        }

        private void Listen()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(_ => Answer(client));
                }
            }
            catch (SocketException)
            {
                // stopped
            }
        }

        private void Answer(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    // A proxy gets the whole URL: "GET http://host/path?query HTTP/1.1".
                    Uri target = new Uri(reader.ReadLine().Split(' ')[1]);
                    while (!string.IsNullOrEmpty(reader.ReadLine()))
                    {
                    }

                    string body = Find(target);
                    byte[] content = Encoding.UTF8.GetBytes(body ?? string.Empty);
                    string head = string.Format("HTTP/1.1 {0}\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: {1}\r\nConnection: close\r\n\r\n",
                        body == null ? "404 Not Found" : "200 OK", content.Length);
                    stream.Write(Encoding.ASCII.GetBytes(head));
                    stream.Write(content);
                }
                catch (IOException)
                {
                    // the client went away
                }
            }
        }

        private string Find(Uri target)
        {
            string path = Path.Combine(root, target.Host, target.AbsolutePath.TrimStart('/'));
            if (!File.Exists(path))
            {
                return null;
            }

            string text = File.ReadAllText(path);
            if (target.Host == "search.twitter.com")
            {
                return Search(text, HttpUtility.ParseQueryString(target.Query));
            }

            return text;
        }

        private static string Search(string store, NameValueCollection query)
        {
            XNamespace atom = "http://www.w3.org/2005/Atom";
            XElement feed = XElement.Parse(store);
            var found = feed.Elements(atom + "entry")
                .Where(entry => entry.Element(atom + "title").Value.IndexOf(query["q"], StringComparison.OrdinalIgnoreCase) >= 0)
                .OrderByDescending(entry => DateTime.Parse(entry.Element(atom + "published").Value))
                .Take(int.Parse(query["rpp"]))
                .ToList();
            feed.Elements(atom + "entry").Remove();
            feed.Add(found);
            return feed.ToString();
        }
    }
}
