/*
 * Collects where the user keeps content and how workspaces are shared, through checkboxes and a
 * folder link. Each checkbox change or folder choice runs checkboxes_CheckedChanged, which drops
 * the cached UserHabits, recomputes Valid (raising ValidChanged only when it flips) and enables
 * the dependent controls.
 */
#region using

using QuariVia.Assistants;
using QuariVia.Assistants.WizardAssistant;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Environment = System.Environment;

#endregion

namespace AlriTia.Windows.GettingStarted.WizardSolutionPages.Parts
{
  [ToolboxItem(false)]
  public partial class EngageTeamHabits : UserControl
  {
    private const string browseLocation = "Click here to choose location";

    /// <summary>
    /// Chosen folder; null until one is picked.
    /// </summary>
    private string localLocation;
    private bool valid;
    private UserHabits habits;

    public EngageTeamHabits()
    {
      InitializeComponent();
    }

    public string Title
    {
      get { return labelTitle.Text; }
      set { labelTitle.Text = value; }
    }
    
    /// <summary>
    /// A link carrying an existing folder opens that folder; any other link, such as the initial
    /// prompt text or "here", opens the browser seeded with the last chosen folder.
    /// </summary>
    private void linkLocationLocal_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      if (e.Link.LinkData != null && System.IO.Directory.Exists(e.Link.LinkData.ToString()))
      {
        Cursor.Current = Cursors.WaitCursor;
        ProcessAssistant.Instance.Start(e.Link.LinkData.ToString());
        Cursor.Current = Cursors.Default;

      }
      else
      {
        FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = localLocation };

        dialog.RootFolder = Environment.SpecialFolder.MyComputer;

        DialogResult res = dialog.ShowDialog();
        if (res == DialogResult.OK)
        {
          localLocation = dialog.SelectedPath;
          string linkText = AlriTia.Extra.More.Win32API.TruncatePath(dialog.SelectedPath, 40);
          int pathLinkLength = linkText.Length;
          // Padding with 40 spaces and cutting to 40 gives the path part a fixed width, so the
          // text after it lands at known offsets.
          linkText += "                                        ";
          linkText = linkText.Substring(0, 40);
          linkLocationLocal.Text = string.Format("{0} Click here to change", linkText);
          linkLocationLocal.Links.Clear();
          linkLocationLocal.Links.Add(0, pathLinkLength, localLocation);
          // Offset 47 is 40 path characters, a space, then "Click " (6 characters), so this
          // 4-character link covers "here"; its null data sends a click back to the folder
          // browser.
          linkLocationLocal.Links.Add(47, 4, null);
          // Choosing a folder can make the Windows option valid without any checkbox changing, so
          // validity is recomputed here.
          checkboxes_CheckedChanged(this, EventArgs.Empty);
        }
      }

    }

    public  bool Valid
    {
      get { return valid; }
      private set
      {
        if (valid != value)
        {
          valid = value;
          InvokeValidChanged();
        }
      }
    }

    public  UserHabits Habits
    {
      get
      {
        // While invalid, this is rebuilt on every read. Once valid, the same object is returned
        // until a checkbox or the folder changes.
        if (habits == null || !valid)
          habits = new UserHabits
                     {
                       InOutlookFolders = checkboxOutlook.Checked,
                       LocationLocal = checkboxWindows.Checked,
                       LocationServer = false,
                       Location = checkboxWindows.Checked ? localLocation : null,
                       RecieveWorkspaces = checkboxGetWorkspaces.Checked,
                       SendWorkspaces = checkboxSendWorkspaces.Checked,
                       WorkspacesPublicByDefault = checkBoxWorkspacePublic.Checked,
                       ShareWorkspacesWithTeam = checkBoxWorkspacesTeam.Checked
                     };
        return habits;
      }
    }

    public event EventHandler ValidChanged;

    private void InvokeValidChanged()
    {
      if (ValidChanged != null)
        ValidChanged(this, EventArgs.Empty);
    }

    private void checkboxes_CheckedChanged(object sender, EventArgs e)
    {
      habits = null;
      // The Windows option counts only once a folder is chosen: Windows checked alone with no
      // folder is invalid, and picking a folder then makes it valid.
      Valid = checkboxOutlook.Checked || (checkboxWindows.Checked && !string.IsNullOrEmpty(localLocation)) || checkboxSendWorkspaces.Checked || checkboxGetWorkspaces.Checked || checkBoxWorkspacesTeam.Checked;
      linkLocationLocal.Enabled = checkboxWindows.Checked;
      checkBoxWorkspacePublic.Enabled = checkboxSendWorkspaces.Checked;
    }
  }
}
