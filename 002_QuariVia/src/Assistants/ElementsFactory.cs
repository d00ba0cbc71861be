/*
 * Turns database rows into the app's element objects (documents, tags, emails, tasks, meetings,
 * contacts, comments) and returns null when no row matches. Callers go through the single shared
 * Instance. Most lookups read one table by id and then choose the class to build from the row's
 * objectid. The overloads chain: the ObjectID/ItemID entry points find a row and pass it to the
 * DataRow overloads. Failures inside the try blocks go to Errors.OnError and give null. Contacts
 * read by id are kept in an in-memory cache shared by all callers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using Talnenor.Server.API;
using QuariVia.Data;
using QuariVia.Extentions;
using QuariVia.Outlook;
using pelvevio.Impera;
using Errors = Diagnostic.Errors;

#region GenerateElement

namespace QuariVia.Assistants
{
  public class ElementsFactory
  {
    /// <summary>
    /// The constructor is private, so the static Instance below is the only instance.
    /// </summary>
    private ElementsFactory()
    {
    }

    public static readonly ElementsFactory Instance = new ElementsFactory();

    public Suggestion.SuggestedTag GenerateSuggestedTag(SystemObjects ObjectID, string Caption)
    {
      return new Suggestion.SuggestedTag(Caption, (long)ObjectID);
    }

    /// <summary>
    /// Returns one document for a base-document ObjectID, or else every attachment whose parentid
    /// is ItemID; an empty list means nothing matched or no row could be turned into a document.
    /// </summary>
    public List<BaseDocumentClass> GetDocuments(long ObjectID, long ItemID)
    {
      var retVal = new List<BaseDocumentClass>();
      BaseDocumentClass aDocument;
      if (General.Instance.IsBaseDocument(ObjectID))
      {
        aDocument = GenerateDocument(ItemID);
        if (aDocument != null)
          retVal.Add(aDocument);
      }
      else
      {
        using (var dt = DataEngine.Instance.GenerateDataTable("SELECT * FROM   attachments where parentid = " + ItemID))
        {
          foreach (DataRow DocumentRow in dt.Rows) /* documents */
          {
            aDocument = GenerateDocument(DocumentRow);
            if (aDocument != null)
              retVal.Add(aDocument);
          }
        }
      }
      return retVal;
    }

    
    public BaseDocumentClass GenerateDocument(string DocumentUID)
    {
      // A null UID is treated as empty, and single quotes are doubled so the value stays one SQL
      // string literal, e.g. O'Neil becomes 'O''Neil'.
      return GenerateDocument(ImperaDb.Instance.Svr32.SQlSelectRow("AllAttachments", "*", "[uid]" + "=" + "'" + (DocumentUID ?? String.Empty).Replace("'", "''") + "'"));
    }
    public BaseDocumentClass GenerateDocument(long DocumentID)
    {
      return GenerateDocument(ImperaDb.Instance.Svr32.SQlSelectRow("AllAttachments", "*", "[id]" + "=" + DocumentID));
    }
    /// <summary>
    /// Walks the ActiveSubVersionID chain that starts at ActiveDocumentID and returns true if it
    /// reaches DocumentID or loops back to the active document; a sub-version of 0 ends the chain
    /// with false.
    /// </summary>
    private bool IsCycledActiveDocument(long DocumentID, long ActiveDocumentID)
    {
      if (DocumentID == ActiveDocumentID)
        return true;

      bool activeCycled = false;
      long subActive = DataEngine.Instance.ExecuteScalar<long>("Select ActiveSubVersionID from Documents where ID =  " + ActiveDocumentID);
      if (subActive == 0)
        return false;

      if (subActive == ActiveDocumentID || DocumentID == subActive)
        return true;

      // Example: with active 5 whose sub is 8, a DocumentID of 8 is found one step down, through
      // the check above.
      return IsCycledSubActiveDocument(DocumentID, subActive, ActiveDocumentID);
    }
    private bool IsCycledSubActiveDocument(long DocumentID, long SubActiveID, long ActiveDocumentID)
    {
      return IsCycledSubActiveDocument(DocumentID, SubActiveID, ActiveDocumentID, new HashSet<long>());
    }
    /// <summary>
    /// Follows the chain one step per call. It returns true when the next link is DocumentID, the
    /// original active document, or the current node itself, or when a node is seen a second time,
    /// so a loop cannot recurse forever. Example: active 5 leads to 8, then 9, then 0, with
    /// DocumentID 9: the first method reads 8, then this call reads 9 from 8 and returns true.
    /// </summary>
    private bool IsCycledSubActiveDocument(long DocumentID, long SubActiveID, long ActiveDocumentID, HashSet<long> visited)
    {
      long subActive = DataEngine.Instance.ExecuteScalar<long>("Select ActiveSubVersionID from Documents where ID =  " + SubActiveID);
      if (subActive == 0)
        return false;

      if (subActive == ActiveDocumentID || DocumentID == subActive || SubActiveID == subActive)
        return true;

      if (!visited.Add(subActive))
        return true;

      return IsCycledSubActiveDocument(DocumentID, subActive, ActiveDocumentID, visited);
    }
    /// <summary>
    /// Chooses the document subclass from the row's objectid. Links and videos need no UID, but
    /// Documents and Images without one give null. Any other objectid also gives null.
    /// </summary>
    public BaseDocumentClass GenerateDocument(DataRow DocumentRow)
    {
      BaseDocumentClass baseDocumentClass = null;

      if ((DocumentRow == null) || (DocumentRow.Table.Columns.Count == 0))
        return null;



      var objectid = (long)DocumentRow["objectid"];
      var uid = DocumentRow.ExtractString("UID");
      if (String.IsNullOrEmpty(uid))
      {
        if ((objectid == (long)SystemObjects.Documents) ||
            (objectid == (long)SystemObjects.Images))
          return null;
      }

      switch (objectid)
      {
        case (long)SystemObjects.Documents:
          if (String.IsNullOrEmpty(uid))
          {
            Debug.WriteLine("Document UID is nothing");
          }
          else
          {
            baseDocumentClass = new DocumentClass(DocumentRow);
          }
          break;
        case (long)SystemObjects.Links:
          baseDocumentClass = new LinkClass(DocumentRow);
          break;
        case (long)SystemObjects.Videos:
          baseDocumentClass = new VideoClass(DocumentRow);
          break;
        case (long)SystemObjects.Images:
          baseDocumentClass = new PictureClass(DocumentRow);
          break;
      }

      return baseDocumentClass;
    }

    /// <summary>
    /// Looks up the Tags table first and falls back to the in-memory content-type tags. If several
    /// of those share the ID, the last one wins.
    /// </summary>
    public TagClass GenerateTag(long TagID)
    {
      TagClass tagClass = null;
      using (var dt = DataEngine.Instance.GenerateDataTable("SELECT * FROM   Tags where id = " + TagID))
      {
        if (dt.Rows.Count > 0)
        {
          var r = dt.Rows[0];
          tagClass = new TagClass(r);
        }
      }
      if (tagClass == null)
      {
        foreach (var tag in Tagging.Instance.ContentTypesTags)
          if (tag.ID == TagID)
            tagClass = tag;
      }
      return tagClass;
    }

    /// <summary>
    /// Generate Elements from the DataBase
    /// </summary>
    /// <returns>IContent`s Derived Classes</returns>
    public IContent GenerateElement(long ObjectID, long ItemID)
    {

      IContent retVal = null;

      Debug.WriteLine("ObjectID = " + ObjectID + " ItemID = " + ItemID);

      try
      {
        // An ObjectID that is not a defined SystemObjects value leaves objectType empty, so the
        // method returns null without querying.
        SystemObjects? objectType =
            Enum.IsDefined(typeof(SystemObjects), ObjectID) ? (SystemObjects)ObjectID : (SystemObjects?)null;
        if (objectType.HasValue)
        {
          switch (objectType.Value)
          {
            case SystemObjects.Documents:
            case SystemObjects.Links:
            case SystemObjects.Images:
            case SystemObjects.Videos:
              // All four attachment kinds come from allattachments by id and are built by the
              // DataRow overload of GenerateDocument.
              using (DataTable a = DataEngine.Instance.GenerateDataTable("SELECT * FROM  allattachments where id = " + ItemID + " LIMIT 1"))
              {
                if (a.Rows.Count == 1)
                  retVal = GenerateDocument(a.Rows[0]);
              }
              break;
            case SystemObjects.Contacts:
              retVal = GetContactItem(ItemID);
              break;
            default:
              // Other content objects are read from contentitems. Business events are built as
              // EmailClass, and a content object type not listed in the inner switch gives null.
              if (General.Instance.IsContentObject(ObjectID, false))
              {
                DataRow row = null;
                using (var a = DataEngine.Instance.GenerateDataTable("SELECT * FROM  contentitems where id = " + ItemID + " LIMIT 1"))
                {
                  if (a.Rows.Count == 1)
                    row = a.Rows[0];
                  if (row != null)
                  {
                    switch (objectType.Value)
                    {
                      case SystemObjects.Emails:
                      case SystemObjects.OutlookEmails:
                      case SystemObjects.SentEmails:
                        retVal = new EmailClass(row);
                        break;
                      case SystemObjects.Tasks:
                        retVal = new TaskClass(row);
                        break;
                      case SystemObjects.Meetings:
                        retVal = new MeetingClass(row);
                        break;
                      case SystemObjects.BusinessEvents:
                        retVal = new EmailClass(row);
                        break;
                    }
                  }
                }
              }
              break;
          }
        }
      }
      catch (Exception ex)
      {
        Errors.OnError(this, ex);
      }
      return retVal;
    }

    /// <summary>
    /// Builds a lightweight document from AllAttachments. The rootUID column becomes its Location,
    /// and its object id is always Documents, whatever the row says.
    /// </summary>
    public ThinDocumentClass GenerateThinDocument(long DocumentID)
    {
      ThinDocumentClass retVal = null;
      using (var dt = DataEngine.Instance.GenerateDataTable("Select * from AllAttachments where id = " + DocumentID + " LIMIT 1"))
      {
        if (dt.Rows.Count > 0)
        {
          var r = dt.Rows[0];
          var id = r.ExtractInt64("id");
          var Name = r.ExtractString("name");
          var Location = r.ExtractString("rootUID");
          var uid = r.ExtractString("uid");
          var ParentID = r.ExtractInt64("parentid");
          var Recieved = r.ExtractDateTime("recieved");
          var SenderID = r.ExtractInt64("sender");

          retVal = new ThinDocumentClass(id, (long)SystemObjects.Documents, Name, null, SenderID,
                                       null, Recieved, Location, 0, uid, ParentID);
        }
      }
      return retVal;
    }

    /// <summary>
    /// Prefers the full document row found by UID. Without a UID or a matching row, it builds a
    /// DocumentClass from the explored-file ID of the location, or of the name when the location is
    /// empty, with a null version.
    /// </summary>
    public IData GenerateDocumentSelected(ThinDocumentClass item)
    {
      IData retVal = null;
      try
      {
        if(!String.IsNullOrEmpty(item.UID))
        {
          using (DataTable dt = DataEngine.Instance
            .GenerateDataTable("Select * from documents where uid = '" + item.UID.Replace("'", "''") + "'"))
          {
            if (dt.Rows.Count > 0)
            {
              DataRow r = dt.Rows[0];
              return Instance.GenerateDocument(r);
            }
          }   
        }

        var lFileName = item.Location;
        String lVersion = null;
        if (String.IsNullOrEmpty(lFileName))
          lFileName = item.Name;

        long lExploreID = 0;

        lExploreID = Explore.Instance.GetDocumentExploredID(lFileName);

        retVal = new DocumentClass(lExploreID, lVersion, lFileName) { Location = item.Location };
      }
      catch (Exception e)
      {
        Errors.OnError(this, e);

        retVal = null;
      }

      return retVal;
    }
    /// <summary>
    /// Tries the content element first, then a tag with ItemID as its id, and finally the category
    /// for ObjectID.
    /// </summary>
    public IData GenerateAnyElement(long ObjectID, long ItemID)
    {
      IData retVal = GenerateElement(ObjectID, ItemID);
      if (retVal == null)
      {
        retVal = GenerateTag(ItemID);
      }
      if (retVal == null)
      {
        retVal = Tagging.Instance.GetCategory(ObjectID);
      }
      return retVal;
    }
    /// <summary>
    /// Generate Content item given its ObjectID and itemID
    /// </summary>
    /// <returns>BaseContent class or null on Error</returns>
    public IData GenerateContentItem(long ObjectID, long ItemID)
    {
      // Returns null when validation fails or a lookup throws, because the exception is reported
      // and r is never set.
      IData r = null;
      try
      {
        // A positive cloneid redirects the load to the cloned item. This lookup runs before ItemID
        // is checked.
        long clonedID = DataEngine.Instance.ExecuteScalar<long>("Select cloneid from contentitems where id = " + ItemID + " LIMIT 1");
        if (clonedID > 0)
          ItemID = clonedID;

        if (!(ObjectID > 0)) throw new ArgumentOutOfRangeException("ObjectID", "value must be greater than zero.");
        if (!(ItemID > 0)) throw new ArgumentOutOfRangeException("ItemID", "value must be greater than zero.");
        // Later assignments override earlier ones: Tags beats Documents, which beats People, and
        // anything else reads ContentItems.
        string Tablename = "[ContentItems]";

        if (ObjectID == (long)SystemObjects.Contacts)
          Tablename = "[People]";

        if (General.Instance.IsBaseDocument(ObjectID)) Tablename = "[Documents]";

        if (ObjectID == (long)SystemObjects.Tags)
          Tablename = "[Tags]";

        using (var dt = DataEngine.Instance.GenerateDataTable("SELECT * FROM  " + Tablename +
                                                        " WHERE [id] = " + ItemID))
        {
          if (dt.Rows.Count > 0)
          {
            var row = dt.Rows[0];
            switch (ObjectID)
            {
              case (long)SystemObjects.Emails:
              case (long)SystemObjects.OutlookEmails:
                r = new EmailClass(row);
                break;
              case (long)SystemObjects.Tasks:
                r = new TaskClass(row);
                break;
              case (long)SystemObjects.Meetings:
                r = new MeetingClass(row);
                break;
              case (long)SystemObjects.BusinessEvents:
                r = new EmailClass(row);
                break;
              case (long)SystemObjects.Contacts:
                r = new ContactClass(row);
                break;
              case (long)SystemObjects.Tags:
                r = new TagClass(row);
                break;
            }
          }
        }

        // Any row type not matched above, and any missing row, falls back to an AllAttachments
        // lookup by ItemID.
        if (r == null)
          r = GenerateDocument(ItemID);
      }
      catch (Exception ex)
      {
        Errors.OnError(this, ex);
      }
      return r;
    }

    /// <summary>
    /// Builds a CommentClass from the contentitems row with this id, or returns null when no such
    /// row exists.
    /// </summary>
    public BaseContentClass GenerateComment(long ID)
    {
      long threadID = 0;
      long subThreadID = 0;
      using (var dt = DataEngine.Instance.GenerateDataTable("SELECT * FROM   contentitems where id = " + ID))
      {
        if (dt.Rows.Count > 0)
        {
          var r = dt.Rows[0];
          subThreadID = r.ExtractInt64("threadid");
          threadID = r.ExtractInt64("subthreadid");
          return new CommentClass(r);
        }
      }
      return null;
    }

    /// <summary>
    /// A row with subthreadid 0 is a plain comment, and a row whose subthreadid equals its own id
    /// is the root of a sub-discussion. Example: id 42 with subthreadid 42 gives
    /// SubDiscussionClass, while subthreadid 17 gives null.
    /// </summary>
    public BaseContentClass GenerateCommentOrSubDiscussionClass(long ID)
    {
      long threadID = 0;
      long subThreadID = 0;
      using (var dt = DataEngine.Instance.GenerateDataTable("SELECT * FROM   contentitems where id = " + ID))
      {
        if (dt.Rows.Count > 0)
        {
          var r = dt.Rows[0];
          threadID = r.ExtractInt64("subthreadid");

          if (threadID == 0)
            return new CommentClass(r);

          if (threadID == ID)
            return new SubDiscussionClass(r);
        }
      }
      return null;
    }

    /// <summary>
    /// Finds the object type in ContentItems first and then in Documents. If both lookups return 0,
    /// GenerateElement receives 0.
    /// </summary>
    public BaseContentClass GenerateContentItem(long ItemID)
    {
      long ObjectID = DataEngine.Instance.ExecuteScalar<long>("Select ObjectID FROM ContentItems where id = " + ItemID);
      if (ObjectID == 0)
        ObjectID = DataEngine.Instance.ExecuteScalar<long>("Select ObjectID FROM Documents where id = " + ItemID);

      return (BaseContentClass)GenerateElement(ObjectID, ItemID);
    }

    public ActionItemClass GenerateActionItem(DataRow r)
    {
      return new ActionItemClass(r);
    }
    /// <summary>
    /// Returns the first tag whose ShadowOf column equals ItemID, or null when no tag shadows the
    /// item.
    /// </summary>
    public ITag GenerateShadowWorkspace(long ItemID)
    {
      using (var dt = DataEngine.Instance.GenerateDataTable("Select * from tags where ShadowOf = " + ItemID))
      {
        if (dt.Rows.Count > 0)
        {
          var r = dt.Rows[0];
          return new TagClass(r);
        }
      }
      return null;
    }
    /// <summary>
    /// With ExtractLeading set and both origin ids positive, the row is ignored and the origin
    /// element is loaded instead. Otherwise the row's own objectid chooses the class, and types not
    /// listed, such as OutlookEmails, give null.
    /// </summary>
    public BaseContentClass GenerateContentItem(DataRow r, bool ExtractLeading)
    {
      BaseContentClass retVal = null;
      try
      {
        long ObjectID = r.ExtractInt64("objectid");
        long originObjectID = 0;
        long originItemID = 0;
        if (ExtractLeading)
        {
          originObjectID = r.ExtractInt64("originobjectid");
          originItemID = r.ExtractInt64("originitemid");
        }

        if ((originObjectID > 0) && (originItemID > 0) && ExtractLeading)
        {
          retVal = (BaseContentClass)Instance.GenerateElement(originObjectID, originItemID);
        }
        else
        {
          switch (ObjectID)
          {
            case (long)SystemObjects.Emails:
              retVal = new EmailClass(r);
              break;
            case (long)SystemObjects.Tasks:
              retVal = new TaskClass(r);
              break;
            case (long)SystemObjects.Meetings:
              retVal = new MeetingClass(r);
              break;
            case (long)SystemObjects.Contacts:
              retVal = new ContactClass(r);
              break;
            case (long)SystemObjects.BusinessEvents:
              retVal = new EmailClass(r);
              break;
          }
        }
      }
      catch (Exception ex)
      {
        Errors.OnError(this, ex);
      }
      return retVal;
    }

    public ContactClass GenerateContact(long ContactID)
    {
      return GenerateContact(ContactID, false);
    }



    /// <summary>
    /// The dictionary is created on first access. GenerateContact reads this property before it
    /// touches the backing field directly, so the field is never null there.
    /// </summary>
    private Dictionary<long, ContactClass> ContactsCache
    {
      get
      {
        if (m_ContactsCache == null)
          m_ContactsCache = new Dictionary<long, ContactClass>();

        return m_ContactsCache;
      }
    }
    private Dictionary<long, ContactClass> m_ContactsCache;
    /// <summary>
    /// On a cache miss, reads the People row and caches the contact. The cache is emptied once it
    /// holds more than 200 entries, so it never holds more than 201. ForceValue replaces a missing
    /// contact with General.Instance.Me.
    /// </summary>
    public ContactClass GenerateContact(long ContactID, bool ForceValue)
    {
      ContactClass retVal = null;
      try
      {
        if (ContactsCache.TryGetValue(ContactID, out retVal))
          if (retVal != null)
            return retVal;

        using (var dt = DataEngine.Instance.GenerateDataTable("SELECT * FROM people where id = " + ContactID + " LIMIT 1"))
        {
          if ((dt != null) && (dt.Rows.Count > 0))
          {
            DataRow r = dt.Rows[0];
            retVal = new ContactClass(r);
            if (m_ContactsCache.Count > 200)
            {
              m_ContactsCache.Clear();
            }
            if (!m_ContactsCache.ContainsKey(ContactID))
              m_ContactsCache.Add(ContactID, retVal);
          }
        }

        if ((retVal == null) && (ForceValue))
          retVal = General.Instance.Me;
      }
      catch (Exception ex)
      {
        Errors.OnError(this, ex);
      }
      return retVal;
    }

    /// <summary>
    /// Reads the People table every time without using the contact cache, unlike GenerateContact.
    /// </summary>
    public ContactClass GetContactItem(long ContactID)
    {
      ContactClass retVal = null;
      using (var dt = DataEngine.Instance.GenerateDataTable("SELECT  *  FROM  People where id = " + ContactID))
      {
        if (dt.Rows.Count > 0)
        {
          var r = dt.Rows[0];

          retVal = new ContactClass(r); ;
        }
      }
      return retVal;
    }

    /// <summary>
    /// Collects the sender and the ids from To and cc, skipping the current user's ID. A null To or
    /// cc counts as an empty set, and repeated ids are kept.
    /// </summary>
    public List<long> GetOutlookItemContactsIDs(string To, string cc, long Sender)
    {
      List<long> retVal = new List<long>();
      if (Sender != General.Instance.MyUserID)
        retVal.Add(Sender);

      foreach (long id in (To) ?? new OptionsSet<long>())
        if (id != General.Instance.MyUserID)
          retVal.Add(id);

      foreach (long id in (cc) ?? new OptionsSet<long>())
        if (id != General.Instance.MyUserID)
          retVal.Add(id);
      return retVal;
    }
  }
}
#endregion GenerateElement
