using System;
using Talnenor.Server.API;
using Xunit;

namespace Talnenor.Tests
{
  public class ContractTests
  {
    // 011 TalnenorService Select/Execute: rows travel as DataValueCollection text; long rows are
    // GZip+Base64 compressed ('#' prefix) and must read back the same.
    [Fact]
    public void RowTextRoundTripsAndCompressesLongRows()
    {
      var row = new DataValueCollection(42);
      row["Name"] = "Weekly report, v1.2\nsecond line";
      row["Count"] = 7L;
      row["Done"] = true;
      row["Details"] = new string('x', 20000);

      string text = row.ToString();
      Assert.StartsWith("#", text);
      Assert.True(text.Length < 20000);

      var back = DataValueCollection.FromString(text);
      Assert.Equal(42, back.ID);
      Assert.Equal("Weekly report, v1.2\nsecond line", back["name"].ToString());
      Assert.Equal(7L, back["Count"].ToInt64(null));
      Assert.True(back["Done"].ToBoolean(null));
      Assert.Equal(new string('x', 20000), back["Details"].ToString());
    }

    // Zero numbers travel as the bare "F0" and a zero-padded "U" state; a row with no
    // fields as the "<Empty>" names line. All must read back.
    [Fact]
    public void RowTextRoundTripsZerosAndEmptyRows()
    {
      var row = new DataValueCollection(43);
      row["Amount"] = 0m;
      row["Count"] = 7L;
      row["Size"] = 0UL;

      var back = DataValueCollection.FromString(row.ToString());
      Assert.Equal(0m, back["Amount"].ToDecimal(null));
      Assert.Equal(7L, back["Count"].ToInt64(null));
      Assert.Equal(0UL, back["Size"].ToUInt64(null));

      Assert.Equal(44, DataValueCollection.FromString(new DataValueCollection(44).ToString()).ID);
    }

    // SignupService.Invite filters addresses with Validations.IsEmail; station ids are GUIDs,
    // document ids UIDs.
    [Fact]
    public void ValidationsTellGoodIdentitiesFromBadOnes()
    {
      Assert.Equal(new[] { "ann@mail.example" },
        Array.FindAll(new[] { "ann@mail.example", "bob", "a b@mail.example", "", null }, Validations.IsEmail));
      string guid = Guid.NewGuid().ToString("d");
      Assert.True(Validations.IsGuid(guid));
      Assert.False(Validations.IsGuid("not-a-guid"));
      Assert.True(Validations.IsUID(guid));
      Assert.False(Validations.IsUID("has space"));
      Assert.False(Validations.IsUID(new string('a', 65)));
    }

    // NotificationsService receives a BinaryFormatter RealTimeNotificationCollection and reads it
    // with RealTimeNotificationCollection.Deserialize.
    [Fact]
    public void NotificationCollectionSurvivesSerialization()
    {
      var sent = new RealTimeNotificationCollection("ann@mail.example") { IsNewStation = true };
      var info = sent.CreateNew();
      info.Workspace = 1001;
      info.ActionType = RealTimeNotificationActionType.NewComment;
      info.ModifiedUtc = new DateTime(2012, 5, 1, 10, 0, 0, DateTimeKind.Utc);
      AddItem(sent, info);
      sent.Rows.GetRow("IMP_Tags", 1001)["Name"] = "Budget";

      var read = RealTimeNotificationCollection.Deserialize(sent.Serialize());

      Assert.Equal("ann@mail.example", read.User);
      Assert.True(read.IsNewStation);
      Assert.Equal(1, read.Count);
      var item = read.Find(Workspace: 1001);
      Assert.Equal(RealTimeNotificationActionType.NewComment, item.ActionType);
      Assert.Same(read, item.Collection);
      Assert.Equal("Budget", read.Rows.GetRow("IMP_Tags", 1001)["Name"]);
      Assert.Null(read.Find(Action: RealTimeNotificationActionType.NewTag));
    }

    // ConfigurationsService.GetCompanyInfo reads the server's CompanyConfig with
    // CompanyConfig.Deserialize; the logo and a user's profile travel as System.Uri.
    [Fact]
    public void CompanyConfigWithLogoSurvivesSerialization()
    {
      var sent = new CompanyConfig { ID = 77, Name = "Acme", Domain = "acme.example", Logo = new Uri("http://acme.example/logo.png"),
        Users = new[] { new UserConfig { ID = 5, Email = "ann@acme.example", Profile = new Uri("http://acme.example/ann") } } };

      var read = CompanyConfig.Deserialize(sent.Serialize());

      Assert.Equal(77, read.ID);
      Assert.Equal(new Uri("http://acme.example/logo.png"), read.Logo);
      Assert.Equal(new Uri("http://acme.example/ann"), read.Users[0].Profile);
    }

    // The server builds the collection; the test reaches the protected Items list the same way.
    private static void AddItem(RealTimeNotificationCollection collection, RealTimeNotificationInfo item)
    {
      var items = (System.Collections.Generic.List<RealTimeNotificationInfo>)typeof(RealTimeNotificationCollection)
        .GetProperty("Items", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
        .GetValue(collection, null);
      items.Add(item);
    }

    // Recipients/followers travel as option text ("5,3,5") and are read back as a sorted,
    // distinct set (011 ClientExchange, Documents; 002 IsBCC).
    [Fact]
    public void OptionsTextBecomesSortedDistinctSet()
    {
      OptionsSet<long> set = "5,3,5,1";
      Assert.Equal(new long[] { 1, 3, 5 }, set.OptionsArray);
      Assert.True(set.Contains(3));
      Assert.False(set.Contains(2));
      Assert.Equal("1,3,5", (string)set);
    }

    // Decimal options keep their points under a comma culture and the text reads back the same.
    [Fact]
    public void DecimalOptionsTextRoundTripsUnderACommaCulture()
    {
      var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
      System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
      try
      {
        OptionsSet<decimal> set = new decimal[] { 2.5m, 1.25m };
        Assert.Equal("1.25,2.5", (string)set);
        Assert.Equal(new[] { 1.25m, 2.5m }, ((OptionsSet<decimal>)(string)set).OptionsArray);
      }
      finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
    }
  }
}
