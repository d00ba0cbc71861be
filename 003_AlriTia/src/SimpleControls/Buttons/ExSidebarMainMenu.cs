/*
 * Gives the sidebar main menu button four image looks, for normal, hover, pushed and disabled, and
 * shows the normal one first.
 */
using AlriTia.Extra;
using AlriTia.SimpleControls.Buttons.Abstracts;
using UIInfrastructure.Strategies;

namespace AlriTia.SimpleControls.Buttons
{
    [System.ComponentModel.ToolboxItem(false)]
    public partial class ExSidebarMainMenu : ExBase
    {
        public ExSidebarMainMenu()
        {
            InitializeComponent();

            #region MainMenuButton
            // These images are used as loaded, with no magenta made transparent, unlike the wall
            // actions button's bitmaps.
            Normal = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("SidebarMainMenu.png")));
            Over = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("SidebarMainMenu_over.png")));
            Down = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("SidebarMainMenu_pushed.png")));
            Disabled = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("SidebarMainMenu_disabled.png")));

            Current = Normal;
            #endregion MainMenuButton
        }
    }
}
