using System.Drawing;
using System.Windows.Forms;

namespace AlriTia.Windows
{
    /// <summary>
    /// Developer window (main menu, developers only): the state of the UI facade in a property
    /// grid.
    /// </summary>
    public class frmDeveloperTools : Form, IUseUIFacade
    {
        private readonly PropertyGrid propertyGrid;

        public frmDeveloperTools()
        {
            propertyGrid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
            Controls.Add(propertyGrid);
            ClientSize = new Size(400, 500);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Developer Tools";
        }

        public UIFacade UIFacade { get; private set; }

        public void SetUIFacade(UIFacade facade)
        {
            UIFacade = facade;
            propertyGrid.SelectedObject = facade;
        }
    }
}
