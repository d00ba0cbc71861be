using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace GardaRiaWebServicesClient.Tests
{
  /// <summary>
  /// A SOAP 1.1 server on 127.0.0.1: POST /&lt;Name&gt;.svc with SOAPAction http://www.gardaria.com/&lt;Name&gt;/&lt;Op&gt;.
  /// The handler gets (service, operation, request wrapper element) and returns the &lt;OpResult&gt; element,
  /// or null to answer with a SOAP fault.
  /// </summary>
  sealed class SoapStandIn : IDisposable
  {
    public static readonly XNamespace Ns = "http://www.gardaria.com/";
    static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
    readonly HttpListener listener = new HttpListener();
    readonly Func<string, string, XElement, XElement> handler;
    public readonly ConcurrentQueue<string> Calls = new ConcurrentQueue<string>();
    public readonly string Url;

    public SoapStandIn(Func<string, string, XElement, XElement> handler)
    {
      this.handler = handler;
      var probe = new TcpListener(IPAddress.Loopback, 0);
      probe.Start();
      int port = ((IPEndPoint)probe.LocalEndpoint).Port;
      probe.Stop();
      Url = "http://127.0.0.1:" + port + "/";
      listener.Prefixes.Add(Url);
      listener.Start();
      new Thread(Serve) { IsBackground = true }.Start();
    }

    void Serve()
    {
      while (listener.IsListening)
      {
        HttpListenerContext ctx;
        try { ctx = listener.GetContext(); } catch { return; }
        try { Answer(ctx); } catch { ctx.Response.Abort(); }
      }
    }

    void Answer(HttpListenerContext ctx)
    {
      var service = Path.GetFileNameWithoutExtension(ctx.Request.Url.AbsolutePath);
      var op = (ctx.Request.Headers["SOAPAction"] ?? "").Trim('"').Split('/').Last();
      XElement request;
      using (var reader = new StreamReader(ctx.Request.InputStream))
        request = XDocument.Parse(reader.ReadToEnd()).Root.Element(Soap + "Body").Elements().First();
      Calls.Enqueue(ctx.Request.Url.AbsolutePath + " " + op);
      var result = handler(service, op, request);
      var body = result == null
        ? new XElement(Soap + "Fault", new XElement("faultcode", "s:Server"), new XElement("faultstring", "stand-in fault"))
        : new XElement(Ns + (op + "Response"), result);
      var bytes = Encoding.UTF8.GetBytes(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap), new XElement(Soap + "Body", body)).ToString(SaveOptions.DisableFormatting));
      ctx.Response.StatusCode = result == null ? 500 : 200;
      ctx.Response.ContentType = "text/xml; charset=utf-8";
      ctx.Response.ContentLength64 = bytes.Length;
      ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
      ctx.Response.Close();
    }

    public void Dispose()
    {
      listener.Close();
    }
  }
}
