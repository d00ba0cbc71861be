/*
 * Shows a follower count as a label, greyed out when the count is zero. Its tooltip lists the
 * followers: each id in FollowingPeople.OptionsArray becomes "You" for the current user or that
 * contact's caption. The count in the tooltip comes from NumberOfFollowers, not from the id list.
 */
using System.Drawing;
using System.Linq;
using QuariVia.Assistants;
using QuariVia.Data;
using AlriTia.Proxies;
using AlriTia.SimpleControls.Buttons;

namespace AlriTia.Controls.Wall.Items
{
  class ExFollowersIndicator : Tech.LabelOver, Tech.IComeToLife
  {
    #region Props
    public int NumberOfFollowers { get; set; }
    Talnenor.Server.API.OptionsSet<long> followingPeople;
    public Talnenor.Server.API.OptionsSet<long> FollowingPeople
    {
      get { return followingPeople; }
      set { followingPeople = value; }
    }

    public override string CustomToolTip
    {
      get
      {
        if (NumberOfFollowers <= 0)
          return "0 like this.";
        else
        {
		  // Ids with no contact map to null and are filtered out before the join. For example,
		  // count 3 with ids [me, a, unknown] gives "3 like it:\nYou, A.", so two names appear
		  // under a count of three.
		  var names =
          System.Array.ConvertAll(
            FollowingPeople.OptionsArray,
            id =>
            {
              if (UIConfigurationProxy.IsItMe(id))
                return "You";
              else
              {
                ContactClass contact = ElementsFactory.Instance.GenerateContact(id);
                return contact == null ? null : contact.Caption;
              }
            });

          return
            $"{NumberOfFollowers} like it:\n{string.Join(", ", System.Array.FindAll(names, item => item != null))}.";
        }
      }
    }
    public override System.Drawing.Color ForeColor
    {
      get
      {
        // Only an exact zero greys the text, while the tooltip treats any count at or below zero
        // as none.
        if(NumberOfFollowers == 0)
          return System.Drawing.Color.Silver;
        else
          return base.ForeColor;
      }
      set
      {
        // The set value is kept on the base even while the count is zero, so it shows again once
        // the count becomes nonzero.
        base.ForeColor = value;
      }
    }
    #endregion
  }
}
