using System;
using System.Linq;
using System.Xml.Linq;
using GardaRia.Utils;
using GardaRia.Web.Services.Client;
using GardaRia.Web.Services.Client.CollaborationWebService;
using GardaRia.Web.Services.Client.DocumentsWebService;
using Xunit;

namespace GardaRiaWebServicesClient.Tests
{
  public class ServiceTests
  {
    const int Version = 4321;
    static readonly XNamespace Ns = SoapStandIn.Ns;

    // One stand-in per test run. ServiceFactory reads ServicesHost from the registry once and keeps
    // it, so the value is pointed at the stand-in only while the factory reads it, then restored.
    static readonly SoapStandIn Server = Start();

    static SoapStandIn Start()
    {
      var server = new SoapStandIn(Answer);
      var key = Registry.CurrentUserCompanyNodeFullName;
      var old = Registry.GetValue(key, "ServicesHost");
      Registry.SetValue(key, "ServicesHost", server.Url);
      try { Assert.Equal(new Uri(server.Url), ServiceFactory.Instance.ServicesHost); }
      finally
      {
        if (old.Length > 0) Registry.SetValue(key, "ServicesHost", old);
        else Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\GardaRia", true).DeleteValue("ServicesHost", false);
      }
      return server;
    }

    // Echoes IsAvailable versions (Tags answers another version), counts the rows of
    // ExecuteWriteCommand, and faults Documents.BeginWrite.
    static XElement Answer(string service, string op, XElement request)
    {
      if (op.StartsWith("IsAvailable"))
      {
        int v = (int)request.Element(Ns + "Version");
        return new XElement(Ns + (op + "Result"), service == "Tags" ? v + 1 : v);
      }
      if (op == "ExecuteWriteCommand")
      {
        int rows = request.Element(Ns + "e").Element(Ns + "Values").Elements().Count();
        return new XElement(Ns + "ExecuteWriteCommandResult", new XElement(Ns + "AffectedRows", rows), new XElement(Ns + "Handled", true));
      }
      return null;
    }

    [Fact]
    public void WriteCommandRoundTripsThroughTheFactoryEndpoint()
    {
      var service = ServiceFactory.Instance.CreateCollaborationService();
      var result = service.ExecuteWriteCommand(new DataWriteArgsEx
      {
        Args = new DataRequestArgsEx { Client = "c", User = "u", Version = Version },
        Function = 16,
        Table = "tags",
        Values = new[] { "a", "b", "c" }
      });

      Assert.True(result.Handled);
      Assert.Equal(3, result.AffectedRows);
      Assert.Contains("/Collaboration.svc ExecuteWriteCommand", Server.Calls);
    }

    // A service answering another version counts as disabled; the others pass.
    [Fact]
    public void ServiceAnsweringAnotherVersionIsDisabled()
    {
      Assert.NotNull(Server);
      ServiceAvailability.TestResult[] results;
      Assert.False(ServiceAvailability.TestServiceConnection(Version, out results, false));

      Assert.Equal(8, results.Length);
      var tags = results.Single(r => r.Name == "TagsService");
      Assert.False(tags.Pass);
      Assert.Equal("Service is disabled", tags.Message);
      Assert.All(results.Where(r => r != tags), r => Assert.True(r.Pass, r.Name + ": " + r.Message));
    }

    // A SOAP fault is caught by WebOperationSafeInvoker: the call gives no result instead of throwing.
    [Fact]
    public void CommunicationFaultGivesNoResult()
    {
      var service = ServiceFactory.Instance.CreateDocumentsService();
      Assert.Null(service.BeginWrite("c", "u", "s", Guid.NewGuid().ToString()));
      Assert.Contains("/Documents.svc BeginWrite", Server.Calls);
    }
  }
}
