/*
 * Holds a normalized user record built in a single constructor call. The setters are private, so
 * the values fixed there cannot change afterwards.
 */
using System;

namespace Talnenor.Server.API
{
	public sealed class UserInfo
	{
		string m_email;
		public string Email
		{
			get { return this.m_email; }
			private set { this.m_email = value; }
		}

		string m_name;
		public string Name
		{
			get { return this.m_name; }
			private set { this.m_name = value; }
		}

		string m_image;
		public string Image
		{
			get { return this.m_image; }
			private set { this.m_image = value; }
		}

		bool m_isMember;
		public bool IsMember
		{
			get { return this.m_isMember; }
			private set { this.m_isMember = value; }
		}

		bool m_isRegistered;
		public bool IsRegistered
		{
			get { return this.m_isRegistered; }
			private set { this.m_isRegistered = value; }
		}

		DateTime? m_lastVisit;
		public DateTime? LastVisit
		{
			get { return this.m_lastVisit; }
			private set { this.m_lastVisit = value; }
		}

		/// <summary>
		/// An empty Email throws ArgumentNullException, just as a null one does. A missing Name
		/// takes the raw Email and is then trimmed with its case kept. For example, Email " Ann "
		/// with no Name gives Email "ann" and Name "Ann".
		/// </summary>
		public UserInfo(string Email, string Name, string Image, bool IsMember, bool IsRegistered, DateTime? LastVisit)
		{
			if (string.IsNullOrEmpty(Email)) throw new ArgumentNullException("Email");
			if (string.IsNullOrEmpty(Name)) Name = Email;

			// Visits before the year 2010 are dropped: a 2009 date becomes null, while any 2010
			// date is kept.
			if (LastVisit.HasValue && LastVisit.Value.Year < 2010)
				LastVisit = null;

			this.Email = Email.Trim().ToLower();
			this.Name = Name.Trim();
			this.Image = Image.Trim();
			this.IsMember = IsMember;
			this.IsRegistered = IsRegistered;
			this.LastVisit = LastVisit;
		}
	}
}
