/*
 * Builds the main drop-down menu and opens it at a point. The GenerateMenu overloads all end in
 * the Point version. A control and an alignment become a position through
 * DialogsAssistant.CalcPosition, with bottom right as the default, and a call with no location
 * uses the current mouse position. The Point version creates a new MainMenu and passes it to
 * ContextMenusManager.OpenMenu with the source string. The constructor adds three general entries,
 * and for developers it adds a second group after a separator. The entry handlers act through the
 * stored UIFacade.
 */
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Auxilliary;
using AlriTia.Proxies;
using AlriTia.Data.Menus.Abstracts;
using AlriTia.Windows;
using QuariVia.Assistants;
using QuariVia.Outlook;

namespace AlriTia.Data.Menus
{
    [UsingUIFacade(false)]
    public class MainMenu : MenuActions 
    {
        public UIFacade UIFacade 
        {
            get { return uiFacade; }
            set { uiFacade = value; }
        }

        UIFacade uiFacade;

        public MainMenu(UIFacade uiFacade) 
        {
            this.UIFacade = uiFacade;
            
            // A single 1x1 bitmap is the placeholder icon for every entry.
            Bitmap blankIcon = new Bitmap(1,1);

            AddMenuAction(new MenuAction("Online Workspaces", blankIcon, OpenPortal));
            AddMenuAction(new MenuAction("Manage Workspaces", blankIcon, ManageTagsAndWorkspaces));
            // The lambda reads Configuration.Instance.GettingStarted each time MenuAction calls
            // it, not when the menu is built.
            AddMenuAction(new MenuAction("Getting Started", blankIcon, WelcomeScreen, () => Configuration.Instance.GettingStarted));

            AddSeparator();

            // This block runs only when Configuration.IsDeveloper is true at construction. A new
            // menu is built on each GenerateMenu call, so the check is repeated each time.
            if (Configuration.IsDeveloper)
            {
                // The condition is true only while the configured Invitations count is above zero.
                AddMenuAction(new MenuAction("Send Invitations", blankIcon, SendInvitations, () => Configuration.Instance.Invitations > 0));
                AddMenuAction(new MenuAction("Developer: Open Dev Form", blankIcon, DevForm));
                AddMenuAction(new MenuAction("Developer: Open Documents Explorer", blankIcon, OpenQuameLiaExplorer));
                AddMenuAction(new MenuAction("StandBy", blankIcon, SideBarStandBy));

                AddSeparator();
                AddMenuAction(new MenuAction("Connect SP", blankIcon, ConnectSP));
            }
        }

        void ConnectSP() 
        {
            QuariVia.Drivers.LocalDriversEngine.Instance.Test(); 
        }

        void SideBarStandBy() 
        {
            UIFacade.SideBar.StandBy();
        }

        /// <summary>
        /// Each time this entry is picked, a new developer-tools window is created and given the
        /// facade before it is shown.
        /// </summary>
        void DevForm()
        {
            var developerTools = new frmDeveloperTools();
            developerTools.SetUIFacade(UIFacade);
            developerTools.Show();
        }

        void OpenQuameLiaExplorer()
        {
            UIFacade.Dialogs.OpenQuameLiaExplorer();
        }

        void SendInvitations()
        {
            UIFacade.Dialogs.ImperaInvitationForm(ParentHandle,false);
        }

        void DebugWindow()
        {
            var debugForm = new Form1();
            debugForm.LoadData();
            debugForm.Show();
        }

        void ManageTagsAndWorkspaces()
        {
            // Asks the Outlook gateway to open the manage dialog, passing this facade's ID.
            OutlookRequestsGateway.Instance.FireOpenManageWorkspaceDialog(UIFacade.ID);
        }

        void WelcomeScreen()
        {
            UIFacade.Dialogs.WelcomeWindow();
        }

        void OpenSupport()
        {
             QuariVia.Assistants.ProcessAssistant.Instance.Start("http://support.vendor.example/Support/");
        }

        void OpenHomepage()
        {
            ProcessAssistant.Instance.Start("http://www.vendor.example");
        }

        void OpenPortal()
        {
            // The portal address is read from configuration when the entry is clicked.
            ProcessAssistant.Instance.Start(Configuration.Instance.PortalURL());
        }

        public static void GenerateMenu(Control control, string source, UIFacade uiFacade)
        {
            GenerateMenu(control, ContentAlignment.BottomRight, source, uiFacade);
        }

        public static void GenerateMenu(Control control, ContentAlignment alignment, string source, UIFacade uiFacade)
        {
            GenerateMenu(DialogsAssistant.CalcPosition(control, alignment), source, uiFacade);
        }

        public static void GenerateMenu(Point location, string source, UIFacade uiFacade)
        {
            MainMenu menu = new MainMenu(uiFacade);
            ContextMenusManager.OpenMenu(location, menu, source);
        }

        public static void GenerateMenu(string source, UIFacade uiFacade)
        {
            // Control.MousePosition is in screen coordinates, so the menu opens at the cursor.
            GenerateMenu(Control.MousePosition, source, uiFacade);
        }
    }
}
