using System.ComponentModel;
using System.Windows.Forms.Design;
using AlriTia.Auxilliary;

namespace AlriTia.Controls.Tagging.Manage
{
	/// <summary>
	/// Usercontrol to display tag properties.
	/// </summary>
	[ToolboxItem(false)]
	[NoNeedForUIFacade]
    public class TagProperties : System.Windows.Forms.UserControl
    {

		#region Fields.

		/// <summary>
		/// The name of the Tag.
		/// </summary>
		private string name;

		#endregion

		#region Properties.

		/// <summary>
		/// Plain storage for the tag's name; setting it updates no displayed control and raises no
		/// event.
		/// </summary>
		public virtual string NameField
		{
			get { return this.name; }
			set { this.name = value; }
		} 

		#endregion
	}
}
