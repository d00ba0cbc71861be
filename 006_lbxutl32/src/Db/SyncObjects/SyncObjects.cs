/*
 * Defines three int enums: sync object kinds counting down from 999, nine meldevo operations
 * numbered 0 to 8, and three sync states.
 */
namespace lbxutl32.Db.SyncObjects
{
  public enum sncobjtype: int
  {
    folder = 999,
    shell = 998,
    list = 997
  }

  public enum syncMeldevoType: int
  {
    meldevoCreateDiscrete = 0,
    meldevoCreateSotial = 1,
    meldevoCreateShared = 2,
    meldevoSetAsDiscrete = 3,
    meldevoSetAsSotial = 4,
    meldevoSetAsShared = 5,
    meldevoAddToExisting = 6,
    meldevoRemove = 7,
    meldevoOpen=8
  }

  public enum syncstate : int
  {
    syncobj=0,
    tag=1,
    space=2
  }

}
