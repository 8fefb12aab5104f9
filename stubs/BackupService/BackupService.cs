// Stand-in for the backup service's HTTP API that the plug-in calls: login, the owner's
// rebranding info, the builds and the account's users, read from a data file (accounts.json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BackupService
{
    public class BackupService
    {
        private readonly JObject data;
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, JObject> accountsByToken = new Dictionary<string, JObject>();

        /// <param name="dataFile">accounts.json: Accounts (UserName, Password, Company, Product, OwnerId, Users) and Builds</param>
        /// <param name="prefix">the address it listens on, such as http://127.0.0.1:5080/</param>
        public BackupService(string dataFile, string prefix)
        {
            data = JObject.Parse(File.ReadAllText(dataFile));
            listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(context); }
                catch (Exception e) { Reply(context, 500, new JObject { ["Message"] = e.Message }); }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath.TrimEnd('/');
            string method = context.Request.HttpMethod;
            if (method == "POST" && path.EndsWith("/api/Provider/Login"))
            {
                JObject login = JObject.Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
                JObject account = data["Accounts"].Children<JObject>().FirstOrDefault(a =>
                    (string)a["UserName"] == (string)login["UserName"] && (string)a["Password"] == (string)login["Password"]);
                if (account == null)
                {
                    Reply(context, 401, new JObject { ["Message"] = "Incorrect login or password" });
                    return;
                }
                string token = Guid.NewGuid().ToString("N");
                lock (accountsByToken) accountsByToken[token] = account;
                Reply(context, 200, new JObject { ["access_token"] = token, ["token_type"] = "bearer" });
                return;
            }
            JObject owner = Authorized(context);
            if (owner == null)
            {
                Reply(context, 401, new JObject { ["Message"] = "Authorization has been denied for this request." });
                return;
            }
            if (method == "GET" && path.EndsWith("/api/Rebranding"))
                Reply(context, 200, new JObject { ["Company"] = owner["Company"], ["Product"] = owner["Product"], ["OwnerId"] = owner["OwnerId"] });
            else if (method == "GET" && path.EndsWith("/api/Builds"))
                Reply(context, 200, data["Builds"]);
            else if (method == "GET" && path.EndsWith("/api/Users"))
                Reply(context, 200, owner["Users"]);
            else
                Reply(context, 404, new JObject { ["Message"] = "No such resource." });
        }

        private JObject Authorized(HttpListenerContext context)
        {
            string header = context.Request.Headers["Authorization"] ?? "";
            if (!header.StartsWith("Bearer ")) return null;
            lock (accountsByToken)
                return accountsByToken.TryGetValue(header.Substring("Bearer ".Length), out JObject account) ? account : null;
        }

        private static void Reply(HttpListenerContext context, int status, JToken body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>Arguments: [data file] [prefix]; accounts.json beside the program and http://127.0.0.1:5080/ by default.</summary>
        public static void Main(string[] args)
        {
            string dataFile = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.json");
            string prefix = args.Length > 1 ? args[1] : "http://127.0.0.1:5080/";
            new BackupService(dataFile, prefix).Start();
            Console.WriteLine("Backup service stand-in listening on " + prefix);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
