/*
 * Opens elements outside the app through a visitor. ExternalOpen hands the shared Instance to a
 * host, and the host calls back the Visit overload for its own type. Emails, tasks and meetings
 * ask the Outlook gateway to open them by object type and id, and contacts open by id. Documents
 * and images open as documents, while other attachments open the item that carries them. Tags are
 * ignored, and comments, notifications, sub-discussions and categories report an error.
 */
using System;
using QuariVia.Data;
using QuariVia.Outlook;
using Diagnostic;
namespace QuariVia.Assistants
{
  public class ExternalOpenVisitorManager : IElementVisitorManager
  {
    public static readonly ExternalOpenVisitorManager Instance = new ExternalOpenVisitorManager();
    private ExternalOpenVisitorManager() { }

    public static void ExternalOpen(IElementVisitorHost host)
    {
      host.Visit(Instance);
    }

    public void Visit(EmailClass element)
    {
      OutlookRequestsGateway.Instance.FireOpenItem(element.ObjectID, element.ID);
    }
    public void Visit(TaskClass element)
    {
      OutlookRequestsGateway.Instance.FireOpenItem(element.ObjectID, element.ID);
    }

    public void Visit(TagClass element)
    {
    }

    public void Visit(MeetingClass element)
    {
      OutlookRequestsGateway.Instance.FireOpenItem(element.ObjectID, element.ID);
    }

    /// <summary>
    /// Only Documents and Images are opened as files. Links and videos open their carrier item,
    /// using CarrierObjectID and CarrierID.
    /// </summary>
    public void Visit(BaseDocumentClass element)
    {
      if ((element.ObjectID == (long)SystemObjects.Documents) ||
          (element.ObjectID ==  (long)SystemObjects.Images))
        OutlookRequestsGateway.Instance.FireOpenDocument(element);
      else
        OutlookRequestsGateway.Instance.FireOpenItem(element.CarrierObjectID, element.CarrierID);
    }

    public void Visit(ContactClass element)
    {
      OutlookRequestsGateway.Instance.FireOpenContact(element.ID);
    }


    /// <summary>
    /// Loads the full contact through the factory's cache, then opens it through the ContactClass
    /// overload. A contact that cannot be found is silently skipped.
    /// </summary>
    public void Visit(ThinContactClass element)
    {
      var contact = ElementsFactory.Instance.GenerateContact(element.ID);
      if (contact != null)
        Visit(contact);
    }

    public void Visit(CommentClass element)
    {
      Errors.OnError(this, new Exception(@"NotImplementedException: Visit(CommentClass element)"));
    }


    public void Visit(NotificationClass notificationClass)
    {
      Errors.OnError(this, new Exception(@"NotImplementedException: Visit(NotificationClass notificationClass)"));
    }

    public void Visit(SubDiscussionClass subDiscussionClass)
    {
      Errors.OnError(this, new Exception(@"NotImplementedException: Visit(SubDiscussionClass subDiscussionClass)"));
    }

    public void Visit(CategoryClass categoryClass)
    {
      Errors.OnError(this, new Exception(@"NotImplementedException: Visit(CategoryClass categoryClass)"));
    }
  }
}
