// Stand-in for the game server: an HTTP server on 127.0.0.1 that decrypts the client's forms with a key
// pair of its own, keeps one player per account in memory and answers each path with the messages the
// client reads (Netcode.MsgId first, several messages split by '\r').
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace GameServer
{
    public class Server
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly RSA rsa = RSA.Create(1024);
        private Thread thread;

        public int Port { get; private set; }
        /// <summary>The address the client's hostURL is set to (paths are appended to it).</summary>
        public string Url { get { return "http://127.0.0.1:" + Port + "/api/"; } }
        /// <summary>The public key the client encrypts its forms with (HttpMgr's publickey).</summary>
        public string PublicKeyPem { get; private set; }
        public Store Store { get; private set; }

        /// <param name="port">0 picks a free port.</param>
        /// <param name="tableDir">Folder of the table files; null looks for Assets/Resources/Table upward.</param>
        public Server(int port = 0, string tableDir = null)
        {
            Port = port != 0 ? port : FreePort();
            PublicKeyPem = rsa.ExportSubjectPublicKeyInfoPem();
            Store = new Store(new Tables(tableDir));
            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
        }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Loop) { IsBackground = true, Name = "GameServer" };
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                try { Serve(ctx); }
                catch (Exception e)
                {
                    Console.Error.WriteLine("GameServer: " + e);
                    try { ctx.Response.StatusCode = 500; ctx.Response.Close(); } catch (Exception) { }
                }
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath.Replace("//", "/").Trim('/');
            if (path.StartsWith("api/")) path = path.Substring(4);

            Dictionary<string, string> form = Form.ParseQuery(ctx.Request.Url.Query);
            string body;
            using (StreamReader r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = r.ReadToEnd();
            foreach (KeyValuePair<string, string> kv in Form.Parse(body, ctx.Request.ContentType)) form[kv.Key] = kv.Value;
            if (form.ContainsKey("content") && Form.Get(form, "en") == "1")
            {
                string plain = Decrypt(form["content"]);
                foreach (KeyValuePair<string, string> kv in Form.Parse(plain, null)) form[kv.Key] = kv.Value;
            }

            // the channel list the SDK's login screen reads: this server alone; its notice (notify.lst): none
            string text = path == "server.lst" ? "{\"1\":{\"ID\":\"1\",\"Name\":\"127.0.0.1\",\"Address\":\"" + Url + "\",\"State\":1}}"
                : path == "notify.lst" ? string.Empty : Store.Handle(path, form);
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            ctx.Response.StatusCode = 200;
            ctx.Response.ContentType = "text/plain; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        /// <summary>
        /// The form arrives as base64 of RSA PKCS#1 v1.5 blocks, one block of key size per piece of
        /// the url-encoded form.
        /// </summary>
        string Decrypt(string content)
        {
            byte[] data = System.Convert.FromBase64String(content.Replace(' ', '+'));
            int k = rsa.KeySize / 8;
            MemoryStream plain = new MemoryStream();
            for (int i = 0; i + k <= data.Length; i += k)
            {
                byte[] block = new byte[k];
                Array.Copy(data, i, block, 0, k);
                byte[] p = rsa.Decrypt(block, RSAEncryptionPadding.Pkcs1);
                plain.Write(p, 0, p.Length);
            }
            return Encoding.UTF8.GetString(plain.ToArray());
        }
    }
}
