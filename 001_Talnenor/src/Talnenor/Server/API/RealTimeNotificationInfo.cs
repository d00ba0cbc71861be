using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Diagnostics;
using System.Security;
using System.Security.Permissions;

namespace Talnenor.Server.API {
    /// <summary>
    /// Класс системного уведомления о необходимости выполнения действия на стороне клиента
    /// </summary>
    [Serializable()]
    [DebuggerDisplay("Act={ActionType},Ws={Workspace},Ref={ContentItemID}")]
    public class RealTimeNotificationInfo : ISerializable, System.ICloneable {
        #region Поля класса
        // оптимизация - данные не серилизуются если вдруг линковка сработает втихаря
        [NonSerialized, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string notificationUID, clientUID, contentItemTable;
        [NonSerialized, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private long? userID, workspace, contentObjectID, contentItemID, category, checkPoint;
        [NonSerialized, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime? modifiedUtc;
        [NonSerialized, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool? isMergeWorkspace;
        [NonSerialized, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RealTimeNotificationActionType? actionType;
        [NonSerialized, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IDictionary<string, object> workspaceRow, contentItemRow, categoryRow;
        [NonSerialized, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private IDictionary<string, object>[] workspaceContentItems, workspaceDocuments, workspaceMembers, folderParents;
        #endregion

        #region Свойства класса
        /// <summary>
        /// Возвращает набор системных уведомлений
        /// </summary>
        public RealTimeNotificationCollection Collection { get; internal set; }
        /// <summary>
        /// Возвращает уникальный идентификатор уведомления
        /// </summary>
        public string NotificationUID {
            get { return notificationUID == null ? "" : notificationUID; }
            // Empty input is stored as null and the getter returns "" for it. Other values are
            // trimmed.
            set { notificationUID = string.IsNullOrEmpty(value) ? null : value.Trim(); }
        }
        /// <summary>
        /// Возвращает уникальный идентификатор клиента, сгенерировавшего уведомление
        /// </summary>
        public string ClientUID {
            get { return clientUID == null ? "" : clientUID; }
            set { clientUID = string.IsNullOrEmpty(value) ? null : value.Trim(); }
        }
        /// <summary>
        /// Возвращает таблицу из которой идентифитируется ссылка
        /// </summary>
        public string ContentItemTable {
            get {
                // возвращаем расчетное значение
                if (string.IsNullOrEmpty(contentItemTable) && ContentObjectID > 0) {
                    switch (ContentObjectID) {
                        case DocumentObjects.Documents:
                        case DocumentObjects.Videos:
                        case DocumentObjects.Picture:
                            return "IMP_Documents";
                        case SystemCategories.Contacts:
                            return "IMP_Users";
                        default:
                            // Any other object goes to "IMP_Tags" when SystemCategories.IsShadow
                            // says so, and to "IMP_ContentItems" otherwise.
                            return SystemCategories.IsShadow(ContentObjectID) ? "IMP_Tags" : "IMP_ContentItems";
                    }
                } else
                    return contentItemTable == null ? "" : contentItemTable;
            }
            set { contentItemTable = string.IsNullOrEmpty(value) ? null : value.Trim(); }
        }
        /// <summary>
        /// Возвращает ключ рабочей области для которой сгенерировано уведомление
        /// </summary>
        public long Workspace {
            get { return workspace ?? 0; }
            // Negative values are clamped to 0, and 0 means "not set" for every key in this class.
            set { workspace = value < 0 ? 0 : value; }
        }
        /// <summary>
        /// Возвращает ключ контентного объекта, содержимое которого сгенерировало уведомление
        /// </summary>
        public long ContentObjectID {
            get { return contentObjectID ?? 0; }
            set { contentObjectID = value < 0 ? 0 : value; }
        }
        /// <summary>
        /// Возвращает ключ категории объекта, если уведомление сгенерировано в процессе редактирования параметров объекта
        /// </summary>
        public long Category {
            get { return category ?? 0; }
            set { category = value < 0 ? 0 : value; }
        }
        /// <summary>
        /// Возвращает ключ контентного объекта, элемента контента которого сгенерировал уведомление
        /// </summary>
        public long ContentItemID {
            get { return contentItemID ?? 0; }
            set { contentItemID = value < 0 ? 0 : value; }
        }
        /// <summary>
        /// Возвращает служебное контрольное значение уведомления
        /// </summary>
        public long CheckPoint {
            get { return checkPoint ?? 0; }
            set { checkPoint = value < 0 ? 0 : value; }
        }
        /// <summary>
        /// Возвращает ключ пользователя, сгенерировавшего уведомление
        /// </summary>
        public long UserID {
            get { return userID ?? 0; }
            set { userID = value < 0 ? 0 : value; }
        }
        /// <summary>
        /// Возвращает признак того, что для вас необходимо выполнить полное обновление списка рабочих областей 
        /// детектированы операции присоединения, изменений и отключения
        /// </summary>
        public bool IsMergeWorkspace {
            // True only for MemberAdd or WorkspaceMerge with a positive workspace and item. The
            // stored flag alone is not enough.
            get { return ((ActionType == RealTimeNotificationActionType.MemberAdd || ActionType == RealTimeNotificationActionType.WorkspaceMerge) &&
                Workspace > 0 && ContentItemID > 0) && (isMergeWorkspace ?? false); }
            set { isMergeWorkspace = value; }
        }
        /// <summary>
        /// Возвращает ключи родительских папок - для указанной рабочей области
        /// </summary>
        public long[] FolderParentIDs {
            // Returns null when there is no workspace or no content store, and the row lists built
            // from it then stay null.
            get { return workspace <= 0 || !workspace.HasValue || Collection == null || Collection.Content == null ? null : Collection.Content.GetContent(this.Workspace, "IMP_Tags"); }
            // Needs Collection and Collection.Content to be set. The cached row list is cleared so
            // it is rebuilt from the new keys on the next read.
            set { Collection.Content.SetContent(this.Workspace, "IMP_Tags", value); folderParents = null; }
        }
        /// <summary>
        /// Возвращает ключи видимых элементов контента - для указанной рабочей области
        /// </summary>
        public long[] WorkspaceContentItemIDs {
            get { return workspace <= 0 || !workspace.HasValue || Collection == null || Collection.Content == null ? null : Collection.Content.GetContent(this.Workspace, "IMP_ContentItems"); }
            // Clears the cached row list so WorkspaceContentItems reloads it from the new keys.
            set { Collection.Content.SetContent(this.Workspace, "IMP_ContentItems", value); workspaceContentItems = null; }
        }
        /// <summary>
        /// Возвращает ключи видимых информационных папок - для указанной рабочей области
        /// </summary>
        public long[] WorkspaceDocumentIDs {
            get { return workspace <= 0 || !workspace.HasValue || Collection == null || Collection.Content == null ? null : Collection.Content.GetContent(this.Workspace, "IMP_Documents"); }
            // Clears the cached row list so WorkspaceDocuments reloads it from the new keys.
            set { Collection.Content.SetContent(this.Workspace, "IMP_Documents", value); workspaceDocuments = null; }
        }
        /// <summary>
        /// Возвращает ключи профайлов пользователей, присоединенных к рабочей области
        /// </summary>
        public long[] WorkspaceMemberIDs {
            get { return workspace <= 0 || !workspace.HasValue || Collection == null || Collection.Content == null ? null : Collection.Content.GetContent(this.Workspace, "IMP_Users"); }
            // Clears the cached row list so WorkspaceMembers reloads it from the new keys.
            set { Collection.Content.SetContent(this.Workspace, "IMP_Users", value); workspaceMembers = null; }
        }
        /// <summary>
        /// Возвращает дату генерации сообщения сервером в UTC формате
        /// </summary>
        public DateTime? ModifiedUtc {
            get { return modifiedUtc; }
            set { modifiedUtc = value != null && value.Value.Year > 2000 ? value.Value : (DateTime?)null; }
        }
        /// <summary>
        /// Возвращает дату генерации сообщения сервером в локальном формате
        /// </summary>
        public DateTime Modified {
            // Shifts by the current local offset, not the offset in force at that date, so
            // daylight-saving changes can be off by an hour.
            get { return ModifiedUtc == null || ModifiedUtc.Value.Year < 2000 ? DateTime.MinValue :
                ModifiedUtc.Value.AddHours((DateTime.Now - DateTime.UtcNow).TotalHours); }
        }
        /// <summary>
        /// Возвращает действие которое необходимо выполнить над содержимым
        /// </summary>
        public RealTimeNotificationActionType ActionType {
            get { return actionType == null ? RealTimeNotificationActionType.Nothing : actionType.Value; }
            // None is stored as null, and the getter maps null back to None.
            set { actionType = value == RealTimeNotificationActionType.Nothing ? (RealTimeNotificationActionType?)null : value; }
        }
        /// <summary>
        /// Возвращает информационную запись рабочей области
        /// </summary>
        public IDictionary<string, object> WorkspaceRow {
            get {
                // Loaded once and then cached. A null result is not cached, so it is fetched again
                // on the next read.
                if (workspaceRow == null && Collection != null && Workspace > 0)
                    workspaceRow = Collection.Rows.GetRow("IMP_Tags", Workspace);
                return workspaceRow;
            }
        }
        /// <summary>
        /// Возвращает информационную запись элемента контента
        /// </summary>
        public IDictionary<string, object> ContentItemRow {
            get {
                // Needs both ids and a table name. ContentItemTable may be worked out from
                // ContentObjectID.
                if (contentItemRow == null && Collection != null && ContentItemID > 0 && ContentObjectID > 0 && !string.IsNullOrEmpty(ContentItemTable))
                    contentItemRow = Collection.Rows.GetRow(ContentItemTable, ContentItemID);
                return contentItemRow;
            }
        }
        /// <summary>
        /// Возвращает информационную запись категории
        /// </summary>
        public IDictionary<string, object> CategoryRow {
            get {
                // Built-in categories known to SystemCategories have no row, so none is fetched
                // for them.
                if (categoryRow == null && Collection != null && Category > 0 && !SystemCategories.IsDefined(Category))
                    categoryRow = Collection.Rows.GetRow("IMP_TagsTypes", Category);
                return categoryRow;
            }
        }
        /// <summary>
        /// Возвращает список информационных записей элементов контента
        /// </summary>
        public IDictionary<string, object>[] WorkspaceContentItems {
            get {
                // When the key list is null the result stays null and the fetch runs again on each
                // read. An empty array is cached.
                if (workspaceContentItems == null)
                    workspaceContentItems = GetRows("IMP_ContentItems", WorkspaceContentItemIDs);
                return workspaceContentItems;
            }
        }
        /// <summary>
        /// Возвращает список информационных записей папок времени
        /// </summary>
        public IDictionary<string, object>[] WorkspaceDocuments {
            get {
                if (workspaceDocuments == null)
                    workspaceDocuments = GetRows("IMP_Documents", WorkspaceDocumentIDs);
                return workspaceDocuments;
            }
        }
        /// <summary>
        /// Возвращает список информационных записей профайлов пользователей, присоединенных к рабочей области
        /// </summary>
        public IDictionary<string, object>[] WorkspaceMembers {
            get {
                if (workspaceMembers == null)
                    workspaceMembers = GetRows("IMP_Users", WorkspaceMemberIDs);
                return workspaceMembers;
            }
        }
        /// <summary>
        /// Возвращает список информационных записей родительских папок
        /// </summary>
        public IDictionary<string, object>[] FolderParents {
            get {
                if (folderParents == null)
                    folderParents = GetRows("IMP_Tags", FolderParentIDs);
                return folderParents;
            }
        }
        #endregion

        #region Конструкторы класса
        /// <summary>
        /// Инициализация полей класса данными по умолчанию
        /// </summary>
        internal RealTimeNotificationInfo() {
        }
        /// <summary>
        /// Освобождение ссылок на закэшированные записи
        /// </summary>
        ~RealTimeNotificationInfo() {
            try {
            } finally {
                // Only drops references. Nothing unmanaged is released here.
                workspaceRow = contentItemRow = categoryRow = null;
                workspaceContentItems = workspaceDocuments = workspaceMembers = folderParents = null;
                contentItemTable = null;
            }
        }

        /// <summary>
        /// Инициализация класса данными, получаемыми из системного сообщения полученного от сервера
        /// </summary>
        /// <param name="info">Данные десериализации</param>
        /// <param name="context">Данные десериализации</param>
        protected RealTimeNotificationInfo(SerializationInfo info, StreamingContext context)
            : this() {
            // Keys are trimmed and lowered before matching, and unknown keys are skipped. Fields
            // are set directly, so the clamping and trimming in the setters do not run.
            foreach (SerializationEntry e in info)
                switch (e.Name.Trim().ToLower()) {
                    case "notificationuid": notificationUID = (string)e.Value; break;
                    case "clientuid": clientUID = (string)e.Value; break;
                    // "workspace" is unboxed as a plain long, while the other keys are cast to
                    // long?. Both read what GetObjectData writes.
                    case "workspace": workspace = (long)e.Value; break;
                    case "contentobjectid": contentObjectID = (long?)e.Value; break;
                    case "contentitemid": contentItemID = (long?)e.Value; break;
                    case "category": category = (long?)e.Value; break;
                    case "user": userID = (long?)e.Value; break;
                    case "checkpoint": checkPoint = (long?)e.Value; break;
                    // Years up to 2000 count as no date. The ModifiedUtc setter keeps only years
                    // after 2000 too, so both paths agree.
                    case "modifiedutc": modifiedUtc = (DateTime?)e.Value; if (modifiedUtc.Value.Year <= 2000) modifiedUtc = null; break;
                    // The action is written as an int. A None value (0) is kept here as a non-null
                    // None, while the setter would store null.
                    case "actiontype": actionType = (RealTimeNotificationActionType)(int)e.Value; break;
                    case "contentitemtable": contentItemTable = (string)e.Value; break;
                }
        }
        #endregion

        #region Методы класса
        /// <summary>
        /// Осуществляет серилизацию объекта класса
        /// </summary>
        /// <param name="info">Данные серилизации</param>
        /// <param name="context">Данные серилизации</param>
        [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            // A missing UID or checkpoint is made from ModifiedUtc just before writing, so this
            // call changes the object. Year is always at least 1, so this test only checks that a
            // date is set.
            if (ModifiedUtc != null && ModifiedUtc.Value.Year > 0) {
                if (string.IsNullOrEmpty(notificationUID))
                    notificationUID = GetNotificationUID(this.Workspace, this.UserID, this.ContentItemID, ModifiedUtc.Value);
                if (checkPoint == null) 
                    checkPoint = RealTimeNotificationCollection.GenerateCheckPoint(ModifiedUtc.Value);
            }
            info.AddValue("notificationuid", NotificationUID);
            info.AddValue("clientuid", ClientUID);
            info.AddValue("workspace", this.Workspace);
            info.AddValue("contentobjectid", this.ContentObjectID);
            info.AddValue("contentitemid", this.ContentItemID);
            info.AddValue("category", this.Category);
            info.AddValue("user", this.UserID);
            info.AddValue("checkpoint", this.CheckPoint);
            // A missing date is written as tick 0. The reading constructor turns any year up to
            // 2000 back into null.
            info.AddValue("modifiedutc", ModifiedUtc == null ? new DateTime(0) : ModifiedUtc.Value);
            info.AddValue("actiontype", (int)this.ActionType);
            info.AddValue("contentitemtable", ContentItemTable);
        }
        /// <summary>
        /// Серилизация с упакованным результатом
        /// </summary>
        public byte[] Serialize() {
            return SerializationHelper.Serialize(this);  // упакованный
        }
        /// <summary>
        /// Десерилизация с упакованным источником
        /// </summary>
        public static RealTimeNotificationInfo Deserialize(byte[] data) {
            return SerializationHelper.Deserialize<RealTimeNotificationInfo>(data);
        }
        /// <summary>
        /// Возвращает значение по индексу
        /// </summary>
        /// <param name="Row">Проверяемая строка</param>
        /// <param name="index">Колонка в строке</param>
        public static T GetValue<T>(IDictionary<string, object> Row, string index) {
            object v = GetValue(Row, index);
            // This cast throws if the stored type is not exactly T. For example, an int cannot be
            // unboxed straight to long.
            return v == null ? default(T) : (T)v;
        }
        /// <summary>
        /// Возвращает значение по индексу
        /// </summary>
        /// <param name="Row">Проверяемая строка</param>
        /// <param name="index">Колонка в строке</param>
        public static object GetValue(IDictionary<string, object> Row, string index) {
            if (Row == null || string.IsNullOrEmpty(index) || Row.Count <= 0)
                return null;
            object v;
            // A missing key, null and DBNull all come back as null.
            if (!Row.TryGetValue(index, out v) || v == null || v is DBNull)
                v = null;
            return v;
        }
        /// <summary>
        /// Обновляет значение для указанной колонки
        /// </summary>
        /// <param name="Row">Обновляемая строка</param>
        /// <param name="index">Колонка в строке</param>
        /// <param name="value">Новое значение в строке</param>
        public static void SetValue<T>(IDictionary<string, object> Row, string index, T value) {
            if (Row == null || string.IsNullOrEmpty(index))
                return;
            if (Row.ContainsKey(index))
                Row.Remove(index);
            // A value equal to default(T), such as 0 or false, removes the column instead of
            // storing it. GetValue then returns null for it.
            if (value != null && !(value is DBNull) && !value.Equals(default(T)))
                Row.Add(index, value);
        }
        /// <summary>
        /// Возвращает уникальный идентификатор уведомления для типичных уведомлений
        /// </summary>
        /// <param name="Tag">Ключ рабочей области</param>
        /// <param name="User">Ключ пользователя</param>
        /// <param name="Item">Ключ объекта контента</param>
        /// <param name="Date">Дата генерации уведомления</param>
        public static string GetNotificationUID(long Tag, long User, long Item, DateTime Date) {
            // An empty string comes back when the workspace or user is not positive or the date is
            // not after 2000. A non-positive item is written as 0. All parts are in hex; the date
            // part comes from GetDateValue.
            return Tag <= 0 || User <= 0 || Date.Year <= 2000 ? "" :
                string.Format("{0:x}-{1:x}-{2:x}-{3:x}", Tag, User, GetDateValue(Date), Item <= 0 ? 0 : Item);
        }
        /// <summary>
        /// Возвращает числовое представление даты
        /// </summary>
        /// <param name="value">Дата между 2000 и 2066</param>
        public static long GetDateValue(DateTime value) {
            // Years before 2000 map to 0, so such dates all share one value.
            if (value.Year < 2000)
                return 0;
            // Example: 2001-02-03 04:05:06 gives ((((1*12+1)*31+2)*24+4)*60+5)*60+6 = 35035506.
            long result = value.Year - 2000;
            // Packs the date in mixed radix: years from 2000, then month 0-11, day 0-30, hour,
            // minute, second. Day counts as 31 for every month, so some values go unused, but
            // later dates still give larger values.
            result = result * 12 + (value.Month - 1);
            result = result * 31 + (value.Day - 1);
            result = result * 24 + (value.Hour);
            result = result * 60 + (value.Minute);
            result = result * 60 + (value.Second);
            return result;
        }
        /// <summary>
        /// Возвращает список записей для конкретных ключей
        /// </summary>
        /// <param name="Table">Источник данных</param>
        /// <param name="items">Ключи записей в источнике</param>
        private IDictionary<string, object>[] GetRows(string Table, long[] items) {
            // Keys that are not positive, and keys with no row in the cache, are dropped, so the
            // result can be shorter than items.
            if (items == null || Collection == null || Workspace <= 0)
                return null;
            List<IDictionary<string, object>> result = new List<IDictionary<string, object>>();
            IDictionary<string, object> row; foreach (long id in items)
                if (id > 0) {
                    row = Collection.Rows.GetRow(Table, id);
                    if (row != null)
                        result.Add(row);
                }
            return result.ToArray();
        }
        #endregion

        #region System.ICloneable Members
        /// <summary>
        /// Возвращает копию объекта класса
        /// </summary>
        public RealTimeNotificationInfo Clone() {
                // Reads go through the getters, so the cached rows are loaded into the source
                // before they are copied, and both objects share the same row references. The
                // merge flag is not copied.
                return new RealTimeNotificationInfo() {
                    notificationUID = this.NotificationUID, clientUID = this.ClientUID, contentItemTable = this.ContentItemTable,
                    userID = this.UserID, workspace = this.Workspace, contentObjectID = this.ContentObjectID, contentItemID = this.ContentItemID,
                    category = this.Category, checkPoint = this.checkPoint, modifiedUtc = this.ModifiedUtc, actionType = this.ActionType, 
                    workspaceRow = this.WorkspaceRow, contentItemRow = this.ContentItemRow, categoryRow = this.CategoryRow,
                    workspaceContentItems = this.WorkspaceContentItems, workspaceDocuments = this.WorkspaceDocuments, workspaceMembers = this.WorkspaceMembers,
                    folderParents = this.FolderParents
                };
        }
        /// <summary>
        /// Возвращает копию объекта класса
        /// </summary>
        object ICloneable.Clone() {
            return this.Clone();
        }
        #endregion

        #region Реализация IComparer<RealTimeNotificationInfo>
        public sealed class Comparer : System.Collections.IComparer, IComparer<RealTimeNotificationInfo> {
            /// <summary>
            /// Стандартный компоновщик элементов
            /// </summary>
            public static readonly Comparer Default = new Comparer();
            private Comparer() { }
            int System.Collections.IComparer.Compare(object x, object y) {
                return this.Compare(x as RealTimeNotificationInfo, y as RealTimeNotificationInfo);
            }
            public int Compare(RealTimeNotificationInfo x, RealTimeNotificationInfo y) {
                if (ReferenceEquals(x, y))
                    return 0;
                // Null sorts before any notice.
                if (ReferenceEquals(x, null))
                    return ReferenceEquals(y, null) ? 0 : -1;
                if (ReferenceEquals(y, null))
                    return 1;
                // WorkspaceMerge - последний в списке
                if (x.ActionType != y.ActionType) {
                    if (x.ActionType == RealTimeNotificationActionType.WorkspaceMerge)
                        return 1;
                    if (y.ActionType == RealTimeNotificationActionType.WorkspaceMerge)
                        return -1;
                }
                // The rest are ordered by checkpoint, then workspace, then action, then item.
                int result = x.CheckPoint.CompareTo(y.CheckPoint);
                if (result == 0) result = x.Workspace.CompareTo(y.Workspace);
                if (result == 0) result = x.ActionType.CompareTo(y.ActionType);
                if (result == 0) result = x.ContentItemID.CompareTo(y.ContentItemID);
                return result;
            }
        }
        #endregion
    }
}
