// Stand-in for the remote ad-switch service that AdvManager asks. It listens on 127.0.0.1:PORT and
// answers every POST with data.adSign and data.status "0" (ads on), or adSign "1" with --ads-off.
//   dotnet run --project stubs/GameConfigServer -- PORT [--ads-off]
using System;
using System.IO;
using System.Net;
using System.Text;

static class Program
{
    static void Main(string[] args)
    {
        int port = int.Parse(args[0]);
        bool adsOn = Array.IndexOf(args, "--ads-off") < 0;
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:" + port + (adsOn ? ", ads on" : ", ads off"));
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
            Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " " + body);
            bool ok = context.Request.HttpMethod == "POST" && body.Contains("\"ak\"");
            context.Response.StatusCode = ok ? 200 : 400;
            byte[] reply = Encoding.UTF8.GetBytes(ok
                ? "{\"code\":0,\"data\":{\"adSign\":\"" + (adsOn ? "0" : "1") + "\",\"status\":\"0\"}}"
                : "{\"code\":400,\"msg\":\"bad request\"}");
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(reply, 0, reply.Length);
            context.Response.Close();
        }
    }
}
