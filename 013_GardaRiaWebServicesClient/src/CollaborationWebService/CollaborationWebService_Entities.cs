/*
 * Defines internal, sealed data-holder types: argument and result types named per operation, plus
 * item types that those carry as single values or arrays. Every property is a plain get and set
 * over a private backing field, with no validation, defaulting, copying or change notification, so
 * each value reads back exactly as it was last assigned. Every argument type holds a
 * DataRequestArgsEx in Args beside its own inputs, and every result type holds a Handled flag and
 * a WebExceptionEx in ex beside its payload. The item types are shared:
 * SerializableElementIdentifierEx is used by GetNewItemsResultEx and ClientContentEx,
 * ResourceInfoEx by GetResourcesResultEx and AddResourceArgsEx, and ClientLinkEx by both
 * UpdateLinks types. No call order is required; a fresh instance is usable at once, with null
 * references, false flags and zero numbers until its setters run.
 */
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ServiceModel;
namespace GardaRia.Web.Services.Client.CollaborationWebService
{
    /// <summary>
    /// Holds six change lists plus the common Handled and ex pair; five lists use MappingIDEx
    /// elements while ClientAdded alone uses ClientIDEx, so code that walks all six must handle the
    /// two element types separately.
    /// </summary>
    internal sealed class GetChangesResultEx
    {

        /// <summary>
        /// Stays null until assigned, and nothing here turns null into an empty array, so readers
        /// must tell a missing list apart from a length-zero one.
        /// </summary>
        private ClientIDEx[] clientAddedField;

        private MappingIDEx[] clientDeletedField;

        private MappingIDEx[] clientModifiedField;

        private MappingIDEx[] conflictsField;

        /// <summary>
        /// A bool field starts as false, so a result whose Handled was never set reads as false.
        /// </summary>
        private bool handledField;

        private MappingIDEx[] serverDeletedField;

        private MappingIDEx[] serverModifiedField;

        /// <summary>
        /// Stays null until set. Nothing links it to Handled, so one instance can hold a true
        /// Handled together with a non-null ex, and readers must check both.
        /// </summary>
        private WebExceptionEx exField;

        /// <summary>
        /// The getter hands back the stored array reference, so writing into an element through it
        /// changes this object's contents with no setter call.
        /// </summary>
        public ClientIDEx[] ClientAdded
        {
            get
            {
                return this.clientAddedField;
            }
            set
            {
                this.clientAddedField = value;
            }
        }

        public MappingIDEx[] ClientDeleted
        {
            get
            {
                return this.clientDeletedField;
            }
            set
            {
                this.clientDeletedField = value;
            }
        }

        public MappingIDEx[] ClientModified
        {
            get
            {
                return this.clientModifiedField;
            }
            set
            {
                this.clientModifiedField = value;
            }
        }

        public MappingIDEx[] Conflicts
        {
            get
            {
                return this.conflictsField;
            }
            set
            {
                this.conflictsField = value;
            }
        }

        public bool Handled
        {
            get
            {
                return this.handledField;
            }
            set
            {
                this.handledField = value;
            }
        }

        public MappingIDEx[] ServerDeleted
        {
            get
            {
                return this.serverDeletedField;
            }
            set
            {
                this.serverDeletedField = value;
            }
        }

        public MappingIDEx[] ServerModified
        {
            get
            {
                return this.serverModifiedField;
            }
            set
            {
                this.serverModifiedField = value;
            }
        }

        public WebExceptionEx ex
        {
            get
            {
                return this.exField;
            }
            set
            {
                this.exField = value;
            }
        }
    }

    /// <summary>
    /// Names one table and one workspace for a single request, alongside the shared Args value.
    /// </summary>
    internal sealed class GetNewItemsArgsEx
    {

        private DataRequestArgsEx argsField;

        private string tableField;

        /// <summary>
        /// A long field starts at 0, so a Workspace that was never assigned can't be told apart
        /// from one that was set to 0.
        /// </summary>
        private long workspaceField;

        public DataRequestArgsEx Args
        {
            get
            {
                return this.argsField;
            }
            set
            {
                this.argsField = value;
            }
        }

        public string Table
        {
            get
            {
                return this.tableField;
            }
            set
            {
                this.tableField = value;
            }
        }

        public long Workspace
        {
            get
            {
                return this.workspaceField;
            }
            set
            {
                this.workspaceField = value;
            }
        }
    }

    /// <summary>
    /// Returns two separate arrays, Elements and ServerAdded. Nothing here ties their lengths or
    /// ordering together, so pairing them by index depends on whatever code fills them.
    /// </summary>
    internal sealed class GetNewItemsResultEx
    {

        private bool handledField;

        /// <summary>
        /// Uses SerializableElementIdentifierEx, the same type ClientContentEx.Element holds, so an
        /// entry can move between the two without conversion.
        /// </summary>
        private SerializableElementIdentifierEx[] elementsField;

        private ServerIDEx[] serverAddedField;

        private WebExceptionEx exField;

        public bool Handled
        {
            get
            {
                return this.handledField;
            }
            set
            {
                this.handledField = value;
            }
        }

        public SerializableElementIdentifierEx[] Elements
        {
            get
            {
                return this.elementsField;
            }
            set
            {
                this.elementsField = value;
            }
        }

        public ServerIDEx[] ServerAdded
        {
            get
            {
                return this.serverAddedField;
            }
            set
            {
                this.serverAddedField = value;
            }
        }

        public WebExceptionEx ex
        {
            get
            {
                return this.exField;
            }
            set
            {
                this.exField = value;
            }
        }
    }

    /// <summary>
    /// Sends a batch of links together with a Last flag and a workspace number; the flag is only
    /// stored here and has no effect inside this class.
    /// </summary>
    internal sealed class UpdateLinksArgsEx
    {

        private DataRequestArgsEx argsField;

        private ClientLinkEx[] linksField;

        /// <summary>
        /// Starts as false, so a caller that never sets it sends Last as false.
        /// </summary>
        private bool lastField;

        private long workspaceField;

        public DataRequestArgsEx Args
        {
            get
            {
                return this.argsField;
            }
            set
            {
                this.argsField = value;
            }
        }

        public ClientLinkEx[] Links
        {
            get
            {
                return this.linksField;
            }
            set
            {
                this.linksField = value;
            }
        }

        public bool Last
        {
            get
            {
                return this.lastField;
            }
            set
            {
                this.lastField = value;
            }
        }

        public long Workspace
        {
            get
            {
                return this.workspaceField;
            }
            set
            {
                this.workspaceField = value;
            }
        }
    }

    /// <summary>
    /// Returns links along with a single Errors string rather than one entry per link, so mapping
    /// an error text back to a particular link is left to the code that reads it.
    /// </summary>
    internal sealed class UpdateLinksResultEx
    {

        private bool handledField;

        /// <summary>
        /// Null until assigned. An empty string and a null reference are different values here, and
        /// this class treats neither one specially.
        /// </summary>
        private string errorsField;

        /// <summary>
        /// Uses the same ClientLinkEx element type as UpdateLinksArgsEx.Links, so a caller can
        /// compare the sent and returned arrays element by element, though no matching length is
        /// enforced.
        /// </summary>
        private ClientLinkEx[] linksField;

        private WebExceptionEx exField;

        public bool Handled
        {
            get
            {
                return this.handledField;
            }
            set
            {
                this.handledField = value;
            }
        }

        public string Errors
        {
            get
            {
                return this.errorsField;
            }
            set
            {
                this.errorsField = value;
            }
        }

        public ClientLinkEx[] Links
        {
            get
            {
                return this.linksField;
            }
            set
            {
                this.linksField = value;
            }
        }

        public WebExceptionEx ex
        {
            get
            {
                return this.exField;
            }
            set
            {
                this.exField = value;
            }
        }
    }

    /// <summary>
    /// Asks for one user's signatures, identified only by the User string.
    /// </summary>
    internal sealed class GetSignaturesArgsEx
    {

        private DataRequestArgsEx argsField;

        private string userField;

        public DataRequestArgsEx Args
        {
            get
            {
                return this.argsField;
            }
            set
            {
                this.argsField = value;
            }
        }

        public string User
        {
            get
            {
                return this.userField;
            }
            set
            {
                this.userField = value;
            }
        }
    }

    /// <summary>
    /// Returns the signatures as a plain string array, which stays null if the result never had it
    /// assigned.
    /// </summary>
    internal sealed class GetSignaturesResultEx
    {

        private bool handledField;

        private string[] signaturesField;

        private WebExceptionEx exField;

        public bool Handled
        {
            get
            {
                return this.handledField;
            }
            set
            {
                this.handledField = value;
            }
        }

        public string[] Signatures
        {
            get
            {
                return this.signaturesField;
            }
            set
            {
                this.signaturesField = value;
            }
        }

        public WebExceptionEx ex
        {
            get
            {
                return this.exField;
            }
            set
            {
                this.exField = value;
            }
        }
    }

    /// <summary>
    /// Sends a whole signature array for one user. The array is stored by reference, so later
    /// changes the caller makes to it show through this object.
    /// </summary>
    internal sealed class SetSignaturesArgsEx
    {

        private DataRequestArgsEx argsField;

        private string[] signaturesField;

        private string userField;

        public DataRequestArgsEx Args
        {
            get
            {
                return this.argsField;
            }
            set
            {
                this.argsField = value;
            }
        }

        public string[] Signatures
        {
            get
            {
                return this.signaturesField;
            }
            set
            {
                this.signaturesField = value;
            }
        }

        public string User
        {
            get
            {
                return this.userField;
            }
            set
            {
                this.userField = value;
            }
        }
    }

    /// <summary>
    /// Updated is a second flag next to Handled. Both start as false and are set on their own, so
    /// either combination can appear.
    /// </summary>
    internal sealed class SetSignaturesResultEx
    {

        private bool handledField;

        private bool updatedField;

        private WebExceptionEx exField;

        public bool Handled
        {
            get
            {
                return this.handledField;
            }
            set
            {
                this.handledField = value;
            }
        }

        public bool Updated
        {
            get
            {
                return this.updatedField;
            }
            set
            {
                this.updatedField = value;
            }
        }

        public WebExceptionEx ex
        {
            get
            {
                return this.exField;
            }
            set
            {
                this.exField = value;
            }
        }
    }

    /// <summary>
    /// Carries only the shared Args value; no other input is held for this request.
    /// </summary>
    internal sealed class ClearClientHistoryArgsEx
    {

        private DataRequestArgsEx argsField;

        public DataRequestArgsEx Args
        {
            get
            {
                return this.argsField;
            }
            set
            {
                this.argsField = value;
            }
        }
    }

    /// <summary>
    /// Reports its outcome through the Suceed flag, next to Handled and ex; all three are
    /// independent.
    /// </summary>
    internal sealed class ClearClientHistoryResultEx
    {

        private bool handledField;

        /// <summary>
        /// Starts as false, so a result where this flag was never set reads as not succeeded.
        /// </summary>
        private bool suceedField;

        private WebExceptionEx exField;

        public bool Handled
        {
            get
            {
                return this.handledField;
            }
            set
            {
                this.handledField = value;
            }
        }

        public bool Suceed
        {
            get
            {
                return this.suceedField;
            }
            set
            {
                this.suceedField = value;
            }
        }

        public WebExceptionEx ex
        {
            get
            {
                return this.exField;
            }
            set
            {
                this.exField = value;
            }
        }
    }

    /// <summary>
    /// Names both a table and a field by string. Neither is checked for null or empty when it is
    /// set.
    /// </summary>
    internal sealed class GetAvailableResourcesArgsEx
    {

        private DataRequestArgsEx argsField;

        private string fieldField;

        private string tableField;

        public DataRequestArgsEx Args
        {
            get
            {
                return this.argsField;
            }
            set
            {
                this.argsField = value;
            }
        }

        public string Field
        {
            get
            {
                return this.fieldField;
            }
            set
            {
                this.fieldField = value;
            }
        }

        public string Table
        {
            get
            {
                return this.tableField;
            }
            set
            {
                this.tableField = value;
            }
        }
    }

    /// <summary>
    /// Returns Items as a long array, the same element type that GetResourcesArgsEx.Items takes.
    /// </summary>
    internal sealed class GetAvailableResourcesResultEx
    {

        private bool handledField;

        private long[] itemsField;

        private WebExceptionEx exField;

        public bool Handled
        {
            get
            {
                return this.handledField;
            }
            set
            {
                this.handledField = value;
            }
        }

        public long[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }

        public WebExceptionEx ex
        {
            get
            {
                return this.exField;
            }
            set
            {
                this.exField = value;
            }
        }
    }

    /// <summary>
    /// Requests resources by a long array of identifiers. Duplicate or zero values pass through
    /// unchanged, since the setter does no checking.
    /// </summary>
    internal sealed class GetResourcesArgsEx
    {

        private DataRequestArgsEx argsField;

        private long[] itemsField;

        public DataRequestArgsEx Args
        {
            get
            {
                return this.argsField;
            }
            set
            {
                this.argsField = value;
            }
        }

        public long[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
    }

    /// <summary>
    /// Returns full ResourceInfoEx records. Nothing here requires Items to line up by index or
    /// count with the identifiers that were requested.
    /// </summary>
    internal sealed class GetResourcesResultEx
    {

        private bool handledField;

        private ResourceInfoEx[] itemsField;

        private WebExceptionEx exField;

        public bool Handled
        {
            get
            {
                return this.handledField;
            }
            set
            {
                this.handledField = value;
            }
        }

        public ResourceInfoEx[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }

        public WebExceptionEx ex
        {
            get
            {
                return this.exField;
            }
            set
            {
                this.exField = value;
            }
        }
    }

    /// <summary>
    /// Wraps a single ResourceInfoEx in Item rather than an array, so each instance carries at most
    /// one resource.
    /// </summary>
    internal sealed class AddResourceArgsEx
    {

        private DataRequestArgsEx argsField;

        private ResourceInfoEx itemField;

        public DataRequestArgsEx Args
        {
            get
            {
                return this.argsField;
            }
            set
            {
                this.argsField = value;
            }
        }

        public ResourceInfoEx Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }
    }

    /// <summary>
    /// Same shape as the other flag-style results: Handled, Suceed and ex, each false or null until
    /// assigned.
    /// </summary>
    internal sealed class AddResourceResultEx
    {

        private bool handledField;

        private bool suceedField;

        private WebExceptionEx exField;

        public bool Handled
        {
            get
            {
                return this.handledField;
            }
            set
            {
                this.handledField = value;
            }
        }

        public bool Suceed
        {
            get
            {
                return this.suceedField;
            }
            set
            {
                this.suceedField = value;
            }
        }

        public WebExceptionEx ex
        {
            get
            {
                return this.exField;
            }
            set
            {
                this.exField = value;
            }
        }
    }

    /// <summary>
    /// Wraps exactly one StatisticRecordEx in Item next to the shared Args.
    /// </summary>
    internal sealed class WriteStatisticRecordArgsEx
    {

        private DataRequestArgsEx argsField;

        private StatisticRecordEx itemField;

        public DataRequestArgsEx Args
        {
            get
            {
                return this.argsField;
            }
            set
            {
                this.argsField = value;
            }
        }

        public StatisticRecordEx Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }
    }

    /// <summary>
    /// Reports the write through Suceed, with Handled and ex stored alongside it and not tied to
    /// it.
    /// </summary>
    internal sealed class WriteStatisticRecordResultEx
    {

        private bool handledField;

        private bool suceedField;

        private WebExceptionEx exField;

        public bool Handled
        {
            get
            {
                return this.handledField;
            }
            set
            {
                this.handledField = value;
            }
        }

        public bool Suceed
        {
            get
            {
                return this.suceedField;
            }
            set
            {
                this.suceedField = value;
            }
        }

        public WebExceptionEx ex
        {
            get
            {
                return this.exField;
            }
            set
            {
                this.exField = value;
            }
        }
    }

    /// <summary>
    /// Sends user names as strings; the matching result type uses the same Users property name but
    /// holds long values.
    /// </summary>
    internal sealed class TranslateUsersArgsEx
    {

        private DataRequestArgsEx argsField;

        private string[] usersField;

        public DataRequestArgsEx Args
        {
            get
            {
                return this.argsField;
            }
            set
            {
                this.argsField = value;
            }
        }

        public string[] Users
        {
            get
            {
                return this.usersField;
            }
            set
            {
                this.usersField = value;
            }
        }
    }

    /// <summary>
    /// Users here is a long array. Nothing enforces one entry per name sent, so for an input of
    /// three names a reader must not assume three numbers come back.
    /// </summary>
    internal sealed class TranslateUsersResultEx
    {

        private bool handledField;

        private long[] usersField;

        private WebExceptionEx exField;

        public bool Handled
        {
            get
            {
                return this.handledField;
            }
            set
            {
                this.handledField = value;
            }
        }

        public long[] Users
        {
            get
            {
                return this.usersField;
            }
            set
            {
                this.usersField = value;
            }
        }

        public WebExceptionEx ex
        {
            get
            {
                return this.exField;
            }
            set
            {
                this.exField = value;
            }
        }
    }

    /// <summary>
    /// Declares Tables before Args, the reverse of the other argument types; inside this class the
    /// order changes nothing, since each property is read and written on its own.
    /// </summary>
    internal sealed class GetChangedTablesArgsEx
    {

        private string[] tablesField;

        private DataRequestArgsEx argsField;

        public string[] Tables
        {
            get
            {
                return this.tablesField;
            }
            set
            {
                this.tablesField = value;
            }
        }

        public DataRequestArgsEx Args
        {
            get
            {
                return this.argsField;
            }
            set
            {
                this.argsField = value;
            }
        }
    }

    /// <summary>
    /// Returns table names as strings. The array is held by reference and may be null if it was
    /// never assigned.
    /// </summary>
    internal sealed class GetChangedTablesResultEx
    {

        private bool handledField;

        private string[] tablesField;

        private WebExceptionEx exField;

        public bool Handled
        {
            get
            {
                return this.handledField;
            }
            set
            {
                this.handledField = value;
            }
        }

        public string[] Tables
        {
            get
            {
                return this.tablesField;
            }
            set
            {
                this.tablesField = value;
            }
        }

        public WebExceptionEx ex
        {
            get
            {
                return this.exField;
            }
            set
            {
                this.exField = value;
            }
        }
    }

    /// <summary>
    /// Sends an ExtCID string array next to the shared Args.
    /// </summary>
    internal sealed class GetExtIDArgsEx
    {

        private DataRequestArgsEx argsField;

        private string[] extCIDField;

        public DataRequestArgsEx Args
        {
            get
            {
                return this.argsField;
            }
            set
            {
                this.argsField = value;
            }
        }

        public string[] ExtCID
        {
            get
            {
                return this.extCIDField;
            }
            set
            {
                this.extCIDField = value;
            }
        }
    }

    /// <summary>
    /// Returns a single CIDXml string, not an array, even though the request sends an array. How
    /// many entries it covers depends on its content, which this class does not parse.
    /// </summary>
    internal sealed class GetExtIDResultEx
    {

        private bool handledField;

        private WebExceptionEx exField;

        private string cIDXmlField;

        public bool Handled
        {
            get
            {
                return this.handledField;
            }
            set
            {
                this.handledField = value;
            }
        }

        public WebExceptionEx ex
        {
            get
            {
                return this.exField;
            }
            set
            {
                this.exField = value;
            }
        }

        public string CIDXml
        {
            get
            {
                return this.cIDXmlField;
            }
            set
            {
                this.cIDXmlField = value;
            }
        }
    }

    /// <summary>
    /// Carries the request as one opaque string; this class does not read or validate it.
    /// </summary>
    internal sealed class UpdateWorkspaceContentArgsEx
    {

        private DataRequestArgsEx argsField;

        private string requestField;

        public DataRequestArgsEx Args
        {
            get
            {
                return this.argsField;
            }
            set
            {
                this.argsField = value;
            }
        }

        public string Request
        {
            get
            {
                return this.requestField;
            }
            set
            {
                this.requestField = value;
            }
        }
    }

    /// <summary>
    /// Returns the response as one opaque string, paired with Handled and ex like the other result
    /// types.
    /// </summary>
    internal sealed class UpdateWorkspaceContentResultEx
    {

        private bool handledField;

        private WebExceptionEx exField;

        private string responseField;

        public bool Handled
        {
            get
            {
                return this.handledField;
            }
            set
            {
                this.handledField = value;
            }
        }

        public WebExceptionEx ex
        {
            get
            {
                return this.exField;
            }
            set
            {
                this.exField = value;
            }
        }

        public string Response
        {
            get
            {
                return this.responseField;
            }
            set
            {
                this.responseField = value;
            }
        }
    }

    /// <summary>
    /// Describes one record. Command is a long but Count is an int, so Count holds at most
    /// 2147483647, and the setter does not reject negative values.
    /// </summary>
    internal sealed class StatisticRecordEx
    {

        private string clientField;

        private long commandField;

        /// <summary>
        /// An int field starts at 0, so a Count that was never set reads as zero.
        /// </summary>
        private int countField;

        private string sessionField;

        private string userField;

        public string Client
        {
            get
            {
                return this.clientField;
            }
            set
            {
                this.clientField = value;
            }
        }

        public long Command
        {
            get
            {
                return this.commandField;
            }
            set
            {
                this.commandField = value;
            }
        }

        public int Count
        {
            get
            {
                return this.countField;
            }
            set
            {
                this.countField = value;
            }
        }

        public string Session
        {
            get
            {
                return this.sessionField;
            }
            set
            {
                this.sessionField = value;
            }
        }

        public string User
        {
            get
            {
                return this.userField;
            }
            set
            {
                this.userField = value;
            }
        }
    }

    /// <summary>
    /// Pairs a numeric ID and Reference with a Picture string. Both numbers start at 0, and nothing
    /// checks them against each other.
    /// </summary>
    internal sealed class ResourceInfoEx
    {

        private long idField;

        private string pictureField;

        private long referenceField;

        public long ID
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        public string Picture
        {
            get
            {
                return this.pictureField;
            }
            set
            {
                this.pictureField = value;
            }
        }

        public long Reference
        {
            get
            {
                return this.referenceField;
            }
            set
            {
                this.referenceField = value;
            }
        }
    }

    /// <summary>
    /// Holds its own ID and Table next to an Element that carries an ID and Table of its own.
    /// Nothing keeps the two pairs equal, so they can disagree.
    /// </summary>
    internal sealed class ClientContentEx
    {

        private long iDField;

        private SerializableElementIdentifierEx elementField;

        /// <summary>
        /// Starts as false, so a ClientContentEx built without setting it reads as not deleted.
        /// </summary>
        private bool isDeletedField;

        /// <summary>
        /// A separate long from ID, starting at 0, and kept without any link to ID or to
        /// Element.ID.
        /// </summary>
        private long synchIDField;

        private string tableField;

        public long ID
        {
            get
            {
                return this.iDField;
            }
            set
            {
                this.iDField = value;
            }
        }

        public SerializableElementIdentifierEx Element
        {
            get
            {
                return this.elementField;
            }
            set
            {
                this.elementField = value;
            }
        }

        public bool IsDeleted
        {
            get
            {
                return this.isDeletedField;
            }
            set
            {
                this.isDeletedField = value;
            }
        }

        public long SynchID
        {
            get
            {
                return this.synchIDField;
            }
            set
            {
                this.synchIDField = value;
            }
        }

        public string Table
        {
            get
            {
                return this.tableField;
            }
            set
            {
                this.tableField = value;
            }
        }
    }

    /// <summary>
    /// Identifies an element by ID and Table, with Fields and Values as two separate string arrays.
    /// </summary>
    internal sealed class SerializableElementIdentifierEx
    {

        private long iDField;

        private string tableField;

        /// <summary>
        /// Nothing keeps Fields and Values the same length. If Fields has 3 entries and Values has
        /// 2, pairing them by index leaves the third field with no value, so readers must check
        /// both lengths.
        /// </summary>
        private string[] fieldsField;

        private string[] valuesField;

        public long ID
        {
            get
            {
                return this.iDField;
            }
            set
            {
                this.iDField = value;
            }
        }

        public string Table
        {
            get
            {
                return this.tableField;
            }
            set
            {
                this.tableField = value;
            }
        }

        public string[] Fields
        {
            get
            {
                return this.fieldsField;
            }
            set
            {
                this.fieldsField = value;
            }
        }

        public string[] Values
        {
            get
            {
                return this.valuesField;
            }
            set
            {
                this.valuesField = value;
            }
        }
    }
}
