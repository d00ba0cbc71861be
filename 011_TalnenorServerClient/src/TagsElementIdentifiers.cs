using System;
using System.Data;
using System.Data.Common;
using Talnenor.Server.API;
using Talnenor.Server.Client.Helpers;
using Talnenor.Server.Client.Data;
using Diagnostic;

namespace Talnenor.Server.Client
{
	[Support( "support@vendor.example" )]
	internal sealed class TagsElementIdentifiers
	{
		TagsElementIdentifiers() { }
		~TagsElementIdentifiers() { }

		/// <summary>
		/// Locates the Element Identifier according to its ID, Name and Owner.
		/// </summary>
		/// <param name="Item">Element Identifier to check.</param>
		public long? Locate( ElementIdentifier Item )
		{
			// A non-positive ID is rejected with the same exception as a null item, so callers
			// cannot tell the two cases apart.
			if( null == Item || Item.ID <= 0 )
				throw new ArgumentNullException( "Item" );

			TagsElementIdentifier T = Item as TagsElementIdentifier;
			if( null == T )
				throw new InvalidCastException();

			// first of all, the item might be already existing
			long _id = ElementIdentifiers.Find( "tags", T.ID );
			// An item already known by its own ID needs no category, creator or parent lookup.
			if( _id > 0 )
				return _id;

			// if identifier does not exist, we must find its category ID
			// we need parent, category and creator IDs before we can match items

			if( SystemCategories.IsShadow( T.CategoryID ) && string.IsNullOrEmpty( T.UID ) )
				return null;

			CategoriesElementIdentifier _categoryIdentifier = new CategoriesElementIdentifier( T.CategoryID ) { Name = T.Category, CompanyID = T.CompanyID };
			long _category = CategoriesElementIdentifiers.Instance.Locate( _categoryIdentifier );
			// An unresolved category (zero or negative) means no candidate can be matched.
			if( _category == 0 || _category < 0 )
				return null;

			if( string.IsNullOrEmpty( T.Creator ) )
				return null;

			long _creator = 0;
			// The creator is resolved by email, and only the first row is taken. Without a known
			// creator the item stays unmatched.
			using( DbCommand _creatorCommand = SqlHelper.CreateCommand( "SELECT [id] FROM [people] WHERE [email] = @Email LIMIT 1" ) )
			{
				SqlHelper.AddParameter( _creatorCommand, "@Email", DbType.String, 255 ).Value = T.Creator;
				long[] _found = SqlHelper.Read<long>( _creatorCommand );
				if( _found != null && _found.Length > 0 )
					_creator = _found[0];
			}
			if( _creator <= 0 )
				return null;

			// we must ensure the parent exists
			// current synch ID form a tree; having a parent synch ID we need to know if it is an ID or a synch ID
			// we do this by finding its ID: if it exists, we are done
			long _parent = ( T.ParentID >= 0 && T.ParentID != T.ID ) ? T.ParentID : 0;
			// The incoming parent may be either a local ID or a sync ID, so both columns are
			// tried. A parent that is not found makes the whole item unmatched. A parent equal to
			// the item itself counts as no parent (0).
			if( _parent > 0 )
			{
				_parent = SqlHelper.ExecuteScalar<long>( "SELECT [id] FROM [tags] WHERE [id] = " + T.ParentID + " OR [synchid] = " + T.ParentID + " LIMIT 1", true );
				if( _parent <= 0 )
					return null;
			}

			// only at this point we have all the IDs we need in order to find out if the item exists as is
			string _query = "SELECT [id] FROM [tags] WHERE ([id] = @ID) OR (NOT ([synchid] IS NULL) AND [synchid] = @ID) OR (NOT (@UID = '') AND [uid]=@UID AND [objectid] IN (" + Shadows + ")) OR (NOT [objectid] IN (" + Shadows + ") AND [objectid] = @Category AND [caption] = @Name AND [creator] = @Creator AND ([selfparent] = @Parent))";

			using( DbCommand _command = SqlHelper.CreateCommand( _query ) )
			{
				SqlHelper.AddParameter( _command, "@ID", DbType.Int64 );
				SqlHelper.AddParameter( _command, "@Creator", DbType.Int64 );
				SqlHelper.AddParameter( _command, "@Parent", DbType.Int64 );
				SqlHelper.AddParameter( _command, "@Category", DbType.Int64 );
				SqlHelper.AddParameter( _command, "@Name", DbType.String, 255 );
				SqlHelper.AddParameter( _command, "@UID", DbType.String, 64 );

				_command.Parameters["@ID"].Value = T.ID;
				_command.Parameters["@Creator"].Value = _creator;
				_command.Parameters["@Parent"].Value = _parent;
				_command.Parameters["@Category"].Value = _category;
				_command.Parameters["@Name"].Value = T.Name;
				// An empty UID switches off the UID branch of the query. UID is therefore only
				// used for shadow categories, which the name, creator and parent branch excludes.
				_command.Parameters["@UID"].Value = ( !string.IsNullOrEmpty( T.UID ) && SystemCategories.IsShadow( _category ) ) ? T.UID : "";

				long[] Results = SqlHelper.Read<long>( _command );
				if( Results == null || Results.Length < 1 )
					return null;

				// The query may return several candidates. The first one, in database order, that
				// passes Match wins.
				foreach( long ID in Results )
				{
					if( Match( General.LocalUserID, T, ID, _parent ) )
						return ID;
				}
			}

			return null;
		}

		private bool Match( long User, TagsElementIdentifier item, long ID, long Parent )
		{
			if( null == item )
				throw new ArgumentNullException( "item" );

			if( ID <= 0 )
				return false;

			if( ID == item.ID )
				return true;

			// if this item does not exist yet, we attempt to match with one from result set
			TagsElementIdentifier ID_other = Generate( ID );
			if( null == ID_other )
				return false;

			if( CategoriesElementIdentifiers.Instance.Locate( new CategoriesElementIdentifier( item.CategoryID ) { Name = item.Category, CompanyID = item.CompanyID } ) != ID_other.CategoryID )
				return false;

			if( SystemCategories.IsShadow( item.CategoryID ) )
				return ( !string.IsNullOrEmpty( item.UID ) && string.Compare( item.UID, ID_other.UID, true ) == 0 );

			// now we know the 2 items are in the same category, it must have the same parent

			// Parent is the incoming parent resolved to its local ID; it is compared with the
			// candidate's own parent.
			if( item.ParentID > 0 && item.ParentID != item.ID && item.ParentID != ID_other.ParentID )
				using( DbCommand _parentCommand = SqlHelper.CreateCommand( "SELECT [selfparent] FROM [tags] WHERE [id] = @ID LIMIT 1" ) )
				{
					SqlHelper.AddParameter( _parentCommand, "@ID", DbType.Int64 ).Value = ID;
					if( SqlHelper.ExecuteScalar<long>( _parentCommand, true ) != Parent )
						return false;
				}

			// as 3rd input source we can try matching with the name
			if( string.Compare( item.Name, ID_other.Name, true ) != 0 )
				return false;

			// if we don't manage to match with anything else at this point, see if we can find the creator
			if( string.Compare( ID_other.Creator, item.Creator, true ) == 0 )
				return true;

			return false;
		}

		private TagsElementIdentifier Generate( long ID )
		{
			TagsElementIdentifier TID = null;

			if( ID <= 0 )
				return null;

			using( DbCommand TC = SqlHelper.CreateCommand( GenerateCommandText ) )
			{
				SqlHelper.AddParameter( TC, "@ID", DbType.Int64 ).Value = ID;
				using( DbDataReader R = SqlHelper.ExecuteReader( TC ) )
				{
					if( null != R )
					{
						if( R.Read() )
							TID = Generate( (SolidifyDataRow) R );
						SqlHelper.Close( R );
					}
				}
			}

			return TID;
		}

		public TagsElementIdentifier Generate( SolidifyDataRow Row )
		{
			if( null == Row )
				throw new ArgumentNullException( "Row" );

			long _catid = Row.GetValue<long>( "objectid", 0 );
			return new TagsElementIdentifier( Row.GetValue<long>( "id", 0 ) )
			{
				Name = Row.GetValue<string>( "caption", "" ),
				UID = Row.GetValue<string>( "uid", "" ),
				CategoryID = _catid,
				Category = SystemCategories.IsDefined( _catid ) ? SystemCategories.GetName( _catid ) : Row.GetValue<string>( "categoryname", "" ),
				Creator = Row.GetValue<string>( "creatoremail", "" ),
				CreatorID = Row.GetValue<long>( "creator", 0 ),
				ParentID = Row.GetValue<long>( "parent", 0 ),
				IsPublic = Row.GetValue<int>( "ispublic", 0 ),
				CompanyID = Row.GetValue<long>( "company", 0 )
			};
		}

		static readonly string Shadows = string.Join( ",", Array.ConvertAll( SystemCategories.ShadowCategories, C => C.ToString() ) );
		internal static readonly TagsElementIdentifiers Instance = new TagsElementIdentifiers();

		/// <summary>
		/// The LEFT OUTER JOIN on selfparent keeps tags with no matching parent row; their parent
		/// column is empty. The parent column holds the parent's sync ID, not its ID.
		/// </summary>
		public const string GenerateCommandText = "SELECT Tags.ID, Tags.UID, Tags.caption, Tags.creator, Tags.IsPublic, Tags.company, Tags.objectid, People.email AS creatoremail, TagsTypes.Name AS categoryname, Tags_1.synchid AS parent FROM Tags LEFT OUTER JOIN Tags Tags_1 ON Tags.selfparent = Tags_1.ID LEFT OUTER JOIN People ON Tags.creator = People.id LEFT OUTER JOIN TagsTypes ON Tags.objectid = TagsTypes.id WHERE Tags.ID = @ID LIMIT 1";
	}
}
