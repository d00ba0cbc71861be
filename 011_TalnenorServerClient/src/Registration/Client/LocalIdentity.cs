/*
 * Keeps a station's identity range (lower bound, upper bound and current value) as strings under a
 * Client registry key for the current user, and hands out new IDs from it. The getters are
 * chained, so a current value is read only when both bounds are stored. All writes go through
 * SetIdentity: it asks the pluggable SetIdentityMethod first and writes the registry itself only
 * when that delegate is missing or returns false, and it writes nothing for an unregistered
 * station. NewID either calls NewIDMethod or stores the current value plus one. UpdateBounds gives
 * the current value the same odd/even parity as the lower bound, stores the range, then validates
 * it.
 */
using System;
using System.Diagnostics;
using System.Text;
using Diagnostic;
using Debug = System.Diagnostics.Debug;

namespace Registration.Client
{
	[Diagnostic.SupportAttribute("support@vendor.example")]
	public sealed class LocalIdentity
	{
		[Diagnostic.SupportAttribute("support@vendor.example")]
		private sealed class IdentityViolationException
			: System.InvalidOperationException
		{
			public IdentityViolationException(string Message)
				: base(Message)
			{ }
		}
		/// <summary>
		/// Called here with an increment of 1; a result of zero or less is treated as failure in
		/// AssertDefined.
		/// </summary>
		public delegate long NewIDDelegeate(int increament);
		/// <summary>
		/// Returning true means the values were stored; false makes SetIdentity write them to the
		/// registry itself.
		/// </summary>
		public delegate bool SetIdentityDelegeate(long Current, long Lower, long Upper);


		public event EventHandler<IdentityRangeViolationEventArgs> IdentityRangeViolation;

		private static LocalIdentity instance;

		/// <summary>
		/// Created on first access; the constructor registers diagnostics and subscribes to
		/// registration changes.
		/// </summary>
		public static LocalIdentity Instance
		{
			get
			{
				if (instance == null)
					instance = new LocalIdentity();
				return instance;
			}
		}

		private readonly object lockValidate = new Object();

		/// <summary>
		/// Static, so it is shared by every caller and must be assigned before NewID or validation
		/// needs it.
		/// </summary>
		private static NewIDDelegeate newID;
		public static NewIDDelegeate NewIDMethod
		{
			get { return newID; }
			set { newID = value; }
		}

		private static SetIdentityDelegeate setIdentity;
		public static SetIdentityDelegeate SetIdentityMethod
		{
			get { return setIdentity; }
			set { setIdentity = value; }
		}

		/// <summary>
		/// Last value returned by NewID, cleared when registration changes; it is only reported in
		/// exception data.
		/// </summary>
		private long? lastNewID = null;

		private LocalIdentity()
		{
			Diagnostic.DiagnosticData.Add(typeof(LocalIdentity), new Diagnostic.GenerateDiagnosticDataMethod(GenerateDiagnosticData));
			LocalRegistration.RegistrationChanged += new EventHandler(OnRegistrationChanged);
		}

		private void OnRegistrationChanged(Object sender, EventArgs eventArgs)
		{
			try
			{
				this.lastNewID = null;
			}
			catch
			{ }
		}

		/// <summary>
		/// Is the identity defined.
		/// </summary>
		public bool IsDefined
		{
			get
			{
				// A stored current value implies both bounds are stored, because of the getter
				// chain below.
				if (string.IsNullOrEmpty(LocalClient.Instance.ClientUID))
					return false;
				else if (!CurrentIdentity.HasValue)
					return false;
				else
					return true;
			}
		}

		/// <summary>
		/// Identity lower bound value.
		/// </summary>
		public long? LowerBound
		{
			get { return this.GetValue("LowerBound"); }
		}
		/// <summary>
		/// Idnetity upper bound value.
		/// </summary>
		public long? UpperBound
		{
			get { return this.LowerBound.HasValue ? this.GetValue("UpperBound") : null; }
		}
		/// <summary>
		/// Local current primary identity value.
		/// </summary>
		public long? CurrentIdentity
		{
			get { return this.UpperBound.HasValue ? this.GetValue("PrimaryIdentity") : null; }
		}

		/// <summary>
		/// Null bounds fall back to the stored ones. Comparisons against a null bound are false, so
		/// with no stored lower bound the check on lower throws.
		/// </summary>
		private void SetIdentity(long? current, long? lower, long? upper)
		{
			if (!(current > 0))
				throw new ArgumentOutOfRangeException("current");
			if (lower == null)
				lower = this.LowerBound;
			if (!(lower <= current))
				throw new ArgumentOutOfRangeException("lower");
			if (upper == null)
				upper = this.UpperBound;
			if (!(upper >= current))
				throw new ArgumentOutOfRangeException("upper");

			if (!LocalRegistration.Instance.IsRegistered)
				Errors.OnWarning(this, "Attempt to update local identity was denied due to unregistered station");
			else if (SetIdentityMethod == null || !SetIdentityMethod( current.Value, lower.Value, upper.Value))
			{
				Errors.OnWarning(this, "LocalIdentity failed to execute SetIdentity(Current:=" + current + ", Lower:=" + lower + ", Upper:=" + upper + ")");
				SetValue("PrimaryIdentity", current.Value);
				SetValue("UpperBound", upper.Value);
				SetValue("LowerBound", lower.Value);
			}
		}

		private long? GetValue(string Name)
		{
			long? retVal = null;

			if (string.IsNullOrEmpty(Name))
				throw new ArgumentNullException("Name");

			// A missing or non-numeric value yields null.
			String val = GardaRia.Utils.Registry.GetValue(GardaRia.Utils.Registry.CurrentUserRegistryKeyFullName + "\\Client", Name);
			long longVal = 0;

			if (!String.IsNullOrEmpty(val) && long.TryParse(val, out longVal))
				retVal = longVal;

			return retVal;
		}
		private void SetValue(string Name, long Value)
		{
			// Zero is accepted; only negative values are rejected.
			if (Value < 0)
				throw new ArgumentOutOfRangeException("Value");
			if (string.IsNullOrEmpty(Name))
				throw new ArgumentNullException("Name");

			Debug.WriteLine(Name + "=" + Value, "LocalIdentity.SetValue");

			GardaRia.Utils.Registry.SetValue(GardaRia.Utils.Registry.CurrentUserRegistryKeyFullName + "\\Client", Name, Value.ToString());
		}

		/// <summary>
		/// Requires lower &gt; 0, upper &gt; lower and current &gt; 0, and current's lowest bit
		/// must equal lower's. For example, lower 1001 and current 1004 differ in parity. With
		/// validate set, a mismatch calls NewIDMethod(1) once and rechecks without validation, so a
		/// second mismatch throws.
		/// </summary>
		private void AssertDefined(bool validate)
		{
			if (!this.LowerBound.HasValue || this.LowerBound.Value <= 0)
				throw new IdentityViolationException("UNDEFINED IDENTITY RANGE (0x04CD6C5EF23)");

			if (!this.UpperBound.HasValue || this.UpperBound.Value <= this.LowerBound.Value)
				throw new IdentityViolationException("UNDEFINED IDENTITY RANGE (0x04CDA19D5EE)");

			if (!this.CurrentIdentity.HasValue || this.CurrentIdentity.Value <= 0)
				throw new IdentityViolationException("UNDEFINED IDENTITY (0x04CD6C61CXA)");

			if ((this.CurrentIdentity.Value & 0x0001) != (this.LowerBound.Value & 0x0001))
			{
				if (validate)
				{
					if (NewIDMethod == null)
						throw new NullReferenceException("NewID method is undefined");

					long retVal = NewIDMethod(1);

					if (retVal <= 0)
						throw new ApplicationException("NewID function failed");

					this.AssertDefined(false);
				}
				else
					throw new IdentityViolationException("INVALID IDENTITY VALUE (0x04DD6832165)");
			}
		}

		/// <summary>
		/// For example, lower 1001, upper 1999 and current 2001 gives true.
		/// </summary>
		private bool IsViolate()
		{
			this.AssertDefined(true);

			long? currentIdentity = this.CurrentIdentity;

			if (currentIdentity == null)
				throw new ArgumentNullException("CurrentIdentity");
			if (!(currentIdentity.Value > 0))
				throw new ArgumentOutOfRangeException("CurrentIdentity");
			if (currentIdentity >= this.LowerBound && currentIdentity <= this.UpperBound)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Returns true when the current value lies inside the range.
		/// </summary>
		private bool AssertRangeViolation()
		{
			bool isViolate = this.IsViolate();

			if (isViolate)
				this.OnIdentityRangeViolation();

			return !isViolate;
		}
		private void OnIdentityRangeViolation()
		{
		}

		/// <summary>
		/// AssertRangeViolation already ran AssertDefined(true); when out of range, it runs again
		/// with the caller's flag.
		/// </summary>
		public void Validate(bool assert)
		{
			if (!this.AssertRangeViolation())
				this.AssertDefined(assert);
		}

		/// <summary>
		/// Example: Lower 1001, Upper 2000, Current 1500 becomes Upper 1999 and Current 1501, which
		/// is then stored.
		/// </summary>
		public void UpdateBounds(long Lower, long Upper, long Current)
		{
			if (!(Lower > 0))
				throw new ArgumentOutOfRangeException("Lower");
			if (!(Upper > 0))
				throw new ArgumentOutOfRangeException("Upper");
			if (!(Current > 0))
				throw new ArgumentOutOfRangeException("Current");

			if ((Lower & 0x0001) != (Upper & 0x0001))
				Upper--;

			// For example, Lower 5 and Upper 6 become 5 and 5, which throws.
			if (!(Upper > Lower))
				throw new ArgumentOutOfRangeException("Upper");

			if ((Lower & 0x0001) != (Current & 0x0001))
				Current++;

			if (Current < Lower || Current > Upper)
				throw new ArgumentOutOfRangeException("Current");
			if ((Current & 0x0001) != (Lower & 0x0001))
				Current++;

			this.SetIdentity(Current, Lower, Upper);

			// Runs only when a client UID exists and a current value is stored.
			if (this.IsDefined)
				this.Validate(true);
		}

		public long NewID()
		{
			long retVal = 0;

			try
			{
				if (NewIDMethod == null)
				{
					// With no stored current value this gives 1; SetIdentity then uses the stored
					// bounds, and 1 must lie within them.
					retVal = (this.CurrentIdentity ?? 0) + 1;
					this.SetIdentity(retVal, null, null);
				}
				else
				{
					retVal = NewIDMethod(1);
				}

				this.lastNewID = retVal;
			}
			catch (Exception exception)
			{
				// Context is attached and the same exception is rethrown with its stack kept.
				exception.Data.Add("NewID_value", retVal.ToString());
				exception.Data.Add("NewID_currentIdentity", this.CurrentIdentity.ToString());
				exception.Data.Add("NewID_lastNewID", (this.lastNewID == null ? "NULL" : this.lastNewID.Value.ToString()));
				throw;
			}

			return retVal;
		}

		string GenerateDiagnosticData()
		{
			StringBuilder retVal = new StringBuilder();

			if (this.IsDefined)
			{
				retVal.Append("LowerBound").Append(" = ").Append(this.LowerBound == null ? "?" : this.LowerBound.Value.ToString()).Append('\n');
				retVal.Append("UpperBound").Append(" = ").Append(this.UpperBound == null ? "?" : this.UpperBound.Value.ToString()).Append('\n');
				retVal.Append("Current").Append(" = ").Append(this.CurrentIdentity == null ? "?" : this.CurrentIdentity.Value.ToString()).Append('\n');
			}
			else
			{
				// Shown whenever the client UID or the identity values are missing.
				retVal.Append("- Undefined");
			}

			return retVal.ToString();
		}
	}
}
