/*
 * Builds the context menus for a document item in each place it appears: side bar, wall,
 * attachment list, conversation view and quick actions. Each menu is a nested class whose
 * constructor adds its entries in display order through the inherited AddMenuAction and
 * AddSeparator. The DocumentMenu subclasses share the element field and the SaveAs helper, which
 * passes the document to OutlookProxy.SaveAs. Compare requests go through OutlookRequestsGateway,
 * keyed either by a stored version ID or by the document's own ID.
 */
using System.Drawing;
using AlriTia.Data.Menus.Abstracts;
using QuariVia.Assistants;
using QuariVia.Data;
using AlriTia.Extra;
using AlriTia.Proxies;
using AlriTia.Properties;
using QuariVia.Outlook;


namespace AlriTia.Data.Menus
{
  #region Menu

  internal class DocumentMenu : BaseContentMenu
  {
    /// <summary>
    /// Kept as the concrete document type so the nested menus can read ID and ObjectID from it.
    /// </summary>
    private readonly BaseDocumentClass element;

    /// <summary>
    /// Private, so only the nested menu classes below can derive from DocumentMenu; they choose the
    /// entries, and this constructor only stores the element.
    /// </summary>
    private DocumentMenu(BaseDocumentClass element, UIFacade uiFacade)
      : base(element, uiFacade)
    {
      this.element = element;
    }

    /// <summary>
    /// Shared target of the Save As entries in the nested menus.
    /// </summary>
    private void SaveAs()
    {
      OutlookProxy.SaveAs(element);
    }

    /// <summary>
    /// Derives from MenuActions rather than DocumentMenu, so it holds no element or UIFacade, only
    /// the version ID given to its constructor.
    /// </summary>
    public class CompareDocumentMenu : MenuActions
    {
      private long documentVersionID;

      public CompareDocumentMenu(long documentVersionID)
      {
        this.documentVersionID = documentVersionID;
        AddMenuAction(new MenuAction("Compare Versions", new Bitmap(1, 1), CompareRequest));
      }

      private void CompareRequest()
      {
        // Sends the version ID captured by the constructor; DocumentConversationMenu sends
        // element.ID instead.
        OutlookRequestsGateway.Instance.FireCompareToDocument(documentVersionID);
      }
    }

    public class DocumentConversationMenu : DocumentMenu
    {
      /// <summary>
      /// canCompareVersions decides at construction whether the Compare Versions entry exists at
      /// all, rather than through a predicate.
      /// </summary>
      public DocumentConversationMenu(BaseDocumentClass document, UIFacade uiFacade, bool canCompareVersions)
        : base(document, uiFacade)
      {
        AddMenuAction(new MenuAction("Open Document", new Bitmap(1, 1), OpenExternal));
        // Unconditional here, so links and videos also get Save As, unlike in the side bar, wall
        // and attachment menus.
        AddMenuAction(new MenuAction("Save As..", More.GetBitmap("Action_Save.png"), SaveAs));
        
        if (canCompareVersions) AddMenuAction(new MenuAction("Compare Versions", new Bitmap(1, 1), CompareRequest));
      }

      private void CompareRequest()
      {
        OutlookRequestsGateway.Instance.FireCompareToDocument(element.ID);
      }
    }

    #region Side-Wall Bar Extensions

    public class SideBarMenu : DocumentMenu
    {
      public SideBarMenu(BaseDocumentClass element, UIFacade uiFacade)
        : base(element, uiFacade)
      {
        Bitmap transparentIcon = new Bitmap(1, 1);
        transparentIcon.MakeTransparent(Color.Magenta);

        // Only the first entry's label depends on ObjectID, and every label runs OpenExternal. Any
        // value other than Videos, Picture or Links gets "Open Document".
        switch (element.ObjectID)
        {
          case (long)SystemObjects.Videos:
            AddMenuAction(new MenuAction("Open Video", transparentIcon, OpenExternal));
            break;
          case (long)SystemObjects.Picture:
            AddMenuAction(new MenuAction("Open Picture", transparentIcon, OpenExternal));
            break;
		  case (long)SystemObjects.Links:
			AddMenuAction(new MenuAction("Open Link", transparentIcon, OpenExternal));
			break;
          default:
            AddMenuAction(new MenuAction("Open Document", transparentIcon, OpenExternal));
            break;
        }

        // ObjectID is read when the condition is evaluated, not now. The condition is false for
        // Links and Videos; Picture and every other value keep Save as.
        AddMenuAction(new MenuAction("Save as..", More.GetBitmap("Action_Save.png"), SaveAs, () => element.ObjectID != (long)SystemObjects.Links && element.ObjectID != (long)SystemObjects.Videos));
        
        AddMenuAction(FollowAction);
        AddMenuAction(UnfollowAction);
        // In the side bar, both the workspace entry and the quicktag submenu depend on
        // CanBeAddedToWorkspace; WallMenu adds the quicktag submenu regardless.
        if (element.CanBeAddedToWorkspace)
        {
          AddMenuAction(AddToWorkspaceAction);
          AddQuicktagSubMenuAction();
        }

        AddMenuAction(MarkAsCompletedAction);
        AddMenuAction(MarkAsNotCompletedAction);
        AddMenuAction(DrillDownAction);
        

        AddSeparator();

        AddMenuAction(DeleteAction);
      }
    }

    /// <summary>
    /// Same open and save entries as the side bar, then ShowInSidebar instead of DrillDown, and a
    /// discussion group between two separators before Delete.
    /// </summary>
    public class WallMenu : DocumentMenu
    {
      public WallMenu(BaseDocumentClass element, UIFacade uiFacade)
        : base(element, uiFacade)
      {
        Bitmap transparentIcon = new Bitmap(1, 1);
        transparentIcon.MakeTransparent(Color.Magenta);

        switch (element.ObjectID)
        {
          case (long)SystemObjects.Videos:
            AddMenuAction(new MenuAction("Open Video", transparentIcon, OpenExternal));
            break;
          case (long)SystemObjects.Picture:
            AddMenuAction(new MenuAction("Open Picture", transparentIcon, OpenExternal));
            break;
		  case (long)SystemObjects.Links:
			AddMenuAction(new MenuAction("Open Link", transparentIcon, OpenExternal));
			break;
          default:
            AddMenuAction(new MenuAction("Open Document", transparentIcon, OpenExternal));
            break;
        }

        // Same Links and Videos exclusion as the side bar, but the icon comes from
        // Resources.Action_Save rather than More.GetBitmap.
        AddMenuAction(new MenuAction("Save as..", Resources.Action_Save, SaveAs, () => element.ObjectID != (long)SystemObjects.Links && element.ObjectID != (long)SystemObjects.Videos));
        
        AddMenuAction(FollowAction);
        AddMenuAction(UnfollowAction);
        if (element.CanBeAddedToWorkspace)
        {
          AddMenuAction(AddToWorkspaceAction);
        }
        AddQuicktagSubMenuAction();
        AddMenuAction(MarkAsCompletedAction);
        AddMenuAction(MarkAsNotCompletedAction);
        AddMenuAction(ShowInSidebarAction);

        AddSeparator();

        AddMenuAction(CreateNewDiscussionAction);
        AddMenuAction(CommentAction);
        AddMenuAction(ReplyToSenderAction);

        AddSeparator();

        AddMenuAction(DeleteAction);
      }
    }

    /// <summary>
    /// Keeps only the open entry, Save as.. and ShowInSidebar, with no follow, workspace,
    /// completion or delete entries.
    /// </summary>
    public class AttachmentMenu : DocumentMenu
    {
      public AttachmentMenu(BaseDocumentClass element, UIFacade uiFacade)
        : base(element, uiFacade)
      {
        Bitmap transparentIcon = new Bitmap(1, 1);
        transparentIcon.MakeTransparent(Color.Magenta);

        switch (element.ObjectID)
        {
          case (long)SystemObjects.Videos:
            AddMenuAction(new MenuAction("Open Video", transparentIcon, OpenExternal));
            break;
          case (long)SystemObjects.Picture:
            AddMenuAction(new MenuAction("Open Picture", transparentIcon, OpenExternal));
            break;
		  case (long)SystemObjects.Links:
			AddMenuAction(new MenuAction("Open Link", transparentIcon, OpenExternal));
			break;
          default:
            AddMenuAction(new MenuAction("Open Document", transparentIcon, OpenExternal));
            break;
        }

        AddMenuAction(new MenuAction("Save as..", Resources.Action_Save, SaveAs, () => element.ObjectID != (long)SystemObjects.Links && element.ObjectID != (long)SystemObjects.Videos));
        
        AddMenuAction(ShowInSidebarAction);



      }
    }

    /// <summary>
    /// Skips OpenExternal and SaveAs: the lambdas call ExternalOpenVisitorManager.ExternalOpen and
    /// OutlookProxy.SaveAs on element directly, and the label stays Open whatever the ObjectID.
    /// </summary>
    internal class DocumentQuickActions : DocumentMenu
    {
      public DocumentQuickActions(BaseDocumentClass document, UIFacade uiFacade)
        : base(document, uiFacade)
      {
        AddMenuAction(new MenuAction("Open", Resources.actions_menu_preview, () => ExternalOpenVisitorManager.ExternalOpen(element)));
        AddSeparator();

        AddSeparator();

        // With ObjectID equal to Links the first comparison fails and the predicate returns false;
        // with Picture both comparisons pass and it returns true.
        AddMenuAction(new MenuAction("Save As", Resources.Action_Save, () => OutlookProxy.SaveAs(element),
     () => element.ObjectID != (long)SystemObjects.Links && element.ObjectID != (long)SystemObjects.Videos));
      }
    }
        #endregion

    #endregion
  }
}
