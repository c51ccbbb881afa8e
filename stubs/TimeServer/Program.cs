// Replacement for the network time server that TimeGetter asks: on 127.0.0.1 (port from the first
// argument, default 18180) it answers every GET with "0=" and the milliseconds since 1970 from this
// machine's clock, as the original answers.
using System;
using System.Net;
using System.Text;

public static class TimeServer
{
    public static void Main(string[] args)
    {
        string port = args.Length > 0 ? args[0] : "18180";
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("TimeServer on http://127.0.0.1:" + port + "/");
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            byte[] body = Encoding.ASCII.GetBytes("0=" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
            context.Response.ContentType = "text/plain";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
