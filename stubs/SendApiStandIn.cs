// Stand-in for the Facebook Send API (me/messages), for running the batch where Facebook can't be
// reached. It takes each POST on me/messages, keeps its JSON, prints it on one line and answers 200
// with a recipient_id and a message_id.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using MongoDB.Bson;

namespace StandIns
{
    public class SendApiStandIn : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        /// <summary>
        /// The JSON of every message posted, in order.
        /// </summary>
        public List<string> Posts { get; } = new List<string>();

        public SendApiStandIn(int port)
        {
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
                {
                    return; // The listener was closed.
                }
                using (var response = context.Response)
                {
                    if (context.Request.HttpMethod != "POST" || !context.Request.Url.AbsolutePath.EndsWith("/me/messages"))
                    {
                        response.StatusCode = 404;
                        continue;
                    }
                    var json = new StreamReader(context.Request.InputStream).ReadToEnd();
                    int number;
                    lock (Posts)
                    {
                        Posts.Add(json);
                        number = Posts.Count;
                    }
                    Console.WriteLine(json);
                    var answer = new BsonDocument { { "recipient_id", BsonDocument.Parse(json)["recipient"]["id"] }, { "message_id", $"mid.{number}" } };
                    var bytes = Encoding.UTF8.GetBytes(answer.ToJson());
                    response.ContentType = "application/json";
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                }
            }
        }
    }
}
