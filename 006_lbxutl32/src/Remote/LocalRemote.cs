/*
 * Declares the kinds of host environment, a set of integer slot indices and two public delegate
 * types.
 */
using lbxutl32.Db;
using lbxutl32.Db.SyncObjects;
using System.Windows.Forms;
using lbxutl32.MSO;
namespace lbxutl32.Remote
{
  public enum LSENVIRONMENT
  {
    /// <summary>
    /// UNKNOWN is 0, the default for any enum field, so an unset LSENVIRONMENT reads as UNKNOWN.
    /// </summary>
    UNKNOWN = 0,
    APPLICATION_SERVER=1,
    OUTLOOK=2,
    OPUSAPP=3
  }

  public static class LocalSpecs
  {
    /// <summary>
    /// The indices run from 0 to 20 without gaps, so a store indexed by them needs at least 21
    /// slots, and a new index would take 21.
    /// </summary>
    public const int IDI_REGSTATE = 0;
    public const int IDI_USERID = 1;
    public const int IDI_DBSTATE = 2;
    public const int IDI_OLKINSTANCE = 3;
    public const int IDI_DOCINSTANCE = 4;
    public const int IDI_MSOITEMID = 5;
    public const int IDI_OLKACCOUNTSMTP=6;
    public const int IDI_OLKACCOUNTNAME=7;
    public const int IDI_LBXBOOT=8;
    public const int IDI_RPCTEXT1 = 9;
    public const int IDI_RPCBSTRARR1=10;
    public const int IDI_RPCINSPECTORID=11;
    public const int IDI_RPCVERSION=12;
    public const int IDI_RPCENABLEOPUSPASS=13;
    public const int IDI_RPCOPUSPASS=14;
    public const int IDI_RPCOPUSACCESSDENIED=15;
    public const int IDI_OPUSFILENAME=16;
    public const int IDI_SIDEBARMODE=17;
    public const int IDI_OLKMAPACC = 18;
    public const int IDI_FLAGOLKMAPACC = 19;
    public const int IDI_FLAGDISPLAYFORM = 20;
   
  }

  public delegate void e_reg(int H, string z, string e);
  public delegate void e_vas(string p);
}
