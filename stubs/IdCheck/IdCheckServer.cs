// Stand-in for the real-name ID-check web service that RealNameCertificatonWindow posts to: a plain HTTP server on
// 127.0.0.1 holding a registry of people. It takes the window's {"data":{"ak","extras":{"cardNo","realName"}}} post and
// answers {"data":{"status":true}} when the number is a well-formed 18-digit ID (birth date, GB 11643 check digit) that
// the registry holds under that name, else {"data":{"status":false}}; a post it cannot read gets 400. Not the real service.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace IdCheck
{
    public sealed class IdCheckServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, string> people = new Dictionary<string, string>();

        // The address to post to.
        public string Url { get; }

        // Starts on a free port of 127.0.0.1, knowing the registered (ID number, name) pairs.
        public IdCheckServer(params (string cardNo, string realName)[] registered)
        {
            foreach ((string cardNo, string realName) in registered)
            {
                people[cardNo.ToUpperInvariant()] = realName;
            }
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Url = "http://127.0.0.1:" + port + "/api/v1/idCheck/index";
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                try
                {
                    string answer;
                    using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        answer = Answer(reader.ReadToEnd());
                    }
                    context.Response.StatusCode = answer != null ? 200 : 400;
                    byte[] body = Encoding.UTF8.GetBytes(answer ?? "{\"msg\":\"bad request\"}");
                    context.Response.ContentType = "application/json; charset=utf-8";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
                catch (Exception e) when (e is HttpListenerException || e is IOException)
                {
                    // The caller went away; serve the next one.
                }
            }
        }

        // The response text for a post, or null when the post is not the service's form.
        private string Answer(string post)
        {
            string cardNo;
            string realName;
            try
            {
                using (JsonDocument document = JsonDocument.Parse(post))
                {
                    JsonElement extras = document.RootElement.GetProperty("data").GetProperty("extras");
                    cardNo = (extras.GetProperty("cardNo").GetString() ?? "").ToUpperInvariant();
                    realName = extras.GetProperty("realName").GetString();
                }
            }
            catch (Exception e) when (e is JsonException || e is KeyNotFoundException || e is InvalidOperationException)
            {
                return null;
            }
            bool status = IsWellFormed(cardNo) && people.TryGetValue(cardNo, out string name) && name == realName;
            return "{\"data\":{\"status\":" + (status ? "true" : "false") + "}}";
        }

        // 17 digits with a real birth date at 6..13, then the GB 11643-1999 check character.
        private static bool IsWellFormed(string cardNo)
        {
            if (cardNo.Length != 18 || !DateTime.TryParseExact(cardNo.Substring(6, 8), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out _))
            {
                return false;
            }
            int[] weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
            int sum = 0;
            for (int i = 0; i < 17; i++)
            {
                if (cardNo[i] < '0' || cardNo[i] > '9')
                {
                    return false;
                }
                sum += (cardNo[i] - '0') * weights[i];
            }
            return "10X98765432"[sum % 11] == cardNo[17];
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
