using System;
using LiveBoxSharePointDriver;
using Microsoft.SharePoint.Client;
using Xunit;

// Runs the driver against the in-memory SharePoint stand-in (stubs/SharePointClient); each test gets its own site.
public class DriverTests
{
    private static string NewSiteWithShadowsWeb()
    {
        string site = "http://sharepoint.test/sites/" + Guid.NewGuid().ToString("N");
        ClientContext admin = new ClientContext(site);
        admin.Web.Webs.Add(new WebCreationInformation { Url = "Shadows", Title = "Shadows" });
        admin.ExecuteQuery();
        return site;
    }

    [Fact]
    public void ShadowWorkspaceIsCreatedOnceAndFoundTheSecondTime()
    {
        string site = NewSiteWithShadowsWeb();
        Assert.True(new AllaVelDocumentsClientContext(site).GetOrCreateShadowWorkspace("ABC-DEF", "doc", out string uid1, out Web web1));
        AllaVelDocumentsClientContext second = new AllaVelDocumentsClientContext(site);
        Assert.True(second.GetOrCreateShadowWorkspace("ABC-DEF", "doc", out string uid2, out Web web2));

        Assert.Equal(new[] { "ABC-DEF-0000001", "ABC-DEF-0000002" }, new[] { uid1, uid2 });
        Assert.Equal(web1.ServerRelativeUrl, second.GetShadowWorkspace("ABC-DEF").ServerRelativeUrl);
    }

    [Fact]
    public void DocumentIsUploadedThenRenamedThenDeleted()
    {
        AllaVelDocumentsClientContext sp = new AllaVelDocumentsClientContext(NewSiteWithShadowsWeb());
        Assert.True(sp.UploadDocumentToShadowWorkspace("report.docx", "doc", "ABC", "ABC-0000001", new byte[] { 1, 2 }, false, out string webUrl, out string fileUrl));
        string folder = webUrl + "/Shared Documents";
        Assert.Equal(folder + "/report.docx", fileUrl);
        Assert.Equal("report.docx", sp.GetFile(folder, "ABC-0000001").ListItemAllFields["FileLeafRef"]);

        Assert.True(sp.RenameFile(folder, "ABC-0000001", "final.docx"));
        Assert.Equal("final.docx", sp.GetFile(folder, "ABC-0000001").ListItemAllFields["FileLeafRef"]);

        Assert.True(sp.DeleteFile(folder, "ABC-0000001"));
        Assert.Null(sp.GetFile(folder, "ABC-0000001"));
    }

    [Fact]
    public void PendingVersionWebPropertiesAreWrittenAndReadBack()
    {
        string site = NewSiteWithShadowsWeb();
        new AllaVelDocumentsClientContext(site).UploadDocumentToShadowWorkspace("report.docx", "doc", "ABC", "ABC-0000001", new byte[1], false, out _, out _);

        PropertyValues properties = new ClientContext(site).Site.OpenWeb("Shadows/ABC").AllProperties;
        Assert.Equal("report.docx", properties[LBSPProtocol.Fields.PendingLatestVersionName]);
        Assert.Equal("ABC-0000001", properties[LBSPProtocol.Fields.PendingLatestVersionLiveBoxUID]);
        Assert.Equal("Shared Documents/report.docx", properties[LBSPProtocol.Fields.PendingLatestVersionUrl]);
    }

    [Fact]
    public void OriginalContentItemIsRemovedFromItsShadowWorkspace()
    {
        AllaVelDocumentsClientContext sp = new AllaVelDocumentsClientContext(NewSiteWithShadowsWeb());
        sp.UploadDocumentToShadowWorkspace("report.docx", "doc", "ABC", "ABC-0000001", new byte[1], false, out string webUrl, out _);

        Assert.True(sp.RemoveOriginalContentItemFromWorkspaces("ABC-0000001", LBSPProtocol.ListTitles.SharedDocuments, out Web shadowWeb));
        Assert.Equal(webUrl, shadowWeb.ServerRelativeUrl);
        Assert.Null(sp.GetFile(webUrl + "/Shared Documents", "ABC-0000001"));
    }

    [Fact]
    public void UploadToAMissingListReturnsFalseAndSecondUploadWithoutOverwriteFails()
    {
        AllaVelDocumentsClientContext sp = new AllaVelDocumentsClientContext(NewSiteWithShadowsWeb());
        Assert.False(sp.UploadFile(sp.Web, "No Such List", "a.txt", new FileCreationInformation { Content = new byte[1] }, "X-1"));

        Assert.True(sp.UploadFile(sp.Web, "Shared Documents", "a.txt", new FileCreationInformation { Content = new byte[1] }, "X-1"));
        Assert.False(sp.UploadFile(sp.Web, "Shared Documents", "a.txt", new FileCreationInformation { Content = new byte[1] }, "X-1"));
    }
}
