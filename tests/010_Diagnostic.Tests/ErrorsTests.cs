using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Diagnostic;
using Xunit;

namespace Diagnostic.Tests
{
  public class ErrorsTests
  {
    static readonly XNamespace Ns = "http://www.gardaria.com/";
    static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";

    // Errors.OnError reaches the Support service: the issue arrives at a SOAP listener on
    // 127.0.0.1 that the registry value ServicesHost points at.
    [Fact]
    public void OnErrorSendsTheIssueToTheSupportService()
    {
      var marker = "failure " + Guid.NewGuid();
      XElement issue = null;
      var received = new ManualResetEventSlim();

      var probe = new TcpListener(IPAddress.Loopback, 0);
      probe.Start();
      var url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
      probe.Stop();
      var listener = new HttpListener();
      listener.Prefixes.Add(url);
      listener.Start();
      new Thread(() =>
      {
        while (listener.IsListening)
        {
          HttpListenerContext ctx;
          try { ctx = listener.GetContext(); } catch { return; }
          XElement sent;
          using (var reader = new StreamReader(ctx.Request.InputStream))
            sent = XDocument.Parse(reader.ReadToEnd()).Root.Element(Soap + "Body").Element(Ns + "SendIssue").Element(Ns + "Issue");
          if (ctx.Request.Url.AbsolutePath == "/Support.svc" && (string)sent.Element(Ns + "Message") == marker)
          {
            issue = sent;
            received.Set();
          }
          var bytes = Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"" + Soap + "\"><s:Body><SendIssueResponse xmlns=\"" + Ns + "\"><SendIssueResult>1</SendIssueResult></SendIssueResponse></s:Body></s:Envelope>");
          ctx.Response.ContentType = "text/xml; charset=utf-8";
          ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
          ctx.Response.Close();
        }
      }) { IsBackground = true }.Start();

      var key = GardaRia.Utils.Registry.CurrentUserCompanyNodeFullName;
      var old = GardaRia.Utils.Registry.GetValue(key, "ServicesHost");
      GardaRia.Utils.Registry.SetValue(key, "ServicesHost", url);
      try
      {
        Errors.OnError(this, new InvalidOperationException(marker));
        Assert.True(received.Wait(TimeSpan.FromSeconds(60)), "no issue reached the Support service");
      }
      finally
      {
        if (old.Length > 0) GardaRia.Utils.Registry.SetValue(key, "ServicesHost", old);
        else Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\GardaRia", true).DeleteValue("ServicesHost", false);
        listener.Close();
      }

      Assert.Equal(typeof(InvalidOperationException).FullName, (string)issue.Element(Ns + "Type"));
      Assert.Equal(typeof(ErrorsTests).FullName, (string)issue.Element(Ns + "Assembly"));
      Assert.Equal((int)'E', (int)issue.Element(Ns + "Kind"));
    }
  }
}
