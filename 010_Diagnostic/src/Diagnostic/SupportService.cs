/*
 * Builds issue records from errors or diagnostic text and sends them through a web service client.
 * SendError collects the exception details and throttles by counting errors that arrive within a
 * minute of the previous one. It writes the issue to debug output, sends it on the caller's thread
 * or a new one, and then starts DiagnosticData.SendAllAsync once. SendIssue checks the network and
 * lets BeforeSendIssue subscribers cancel. It skips issues whose compressed fingerprint was
 * already queued and calls the service up to three times. While the sendingIssue flag is set, any
 * other send returns false at once. Client, User and ProductVersion keep only the first accepted
 * value.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace Diagnostic
{
	[Support("developer@support.example")]
	public static class SupportService
	{
		#region Environment

		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, Unrestricted = true)]
		public static string ProcessName()
		{
			// The name is cached after the first success; a failure leaves it null, so later calls
			// try again and return "" in the meantime.
			if(processName == null)
			{
				try
				{
					processName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
				}
				catch
				{
				}
			}
			return processName ?? "";
		}

		#endregion
		#region ErrorsStack

		internal static void SendError(object sender, Exception EX, bool background)
		{
			// Once the threshold below switches this off, errors are ignored until
			// EnableSendErrors is set back to true.
			if(EnableSendErrors)
			{
				if(EX != null && sender != null)
				{
					try
					{
						try
						{
							#region  P r o t e c t i n g   S p a m  
							// Each error within one minute of the previous one raises the count;
							// otherwise the count resets to 1. LastSentTime is updated in finally
							// even for throttled errors. A steady stream of errors under a minute
							// apart therefore keeps counting, and the 51st of them disables
							// sending.
							if(LastSentTime.HasValue && DateTime.Now.Subtract(LastSentTime.Value).TotalMinutes < 1)
								ThresholdErrorsCount++;
							else
								ThresholdErrorsCount = 1;

							if(ThresholdErrorsCount > SendErrorsThreshold)
							{
								EnableSendErrors = false;
								// This return still runs the outer finally block, which updates
								// LastSentTime and may start the diagnostic send.
								return;
							}
							#endregion

							#region  D a t a

							string Data = "";
							// Entries with null values are skipped and the rest are joined with
							// '\n'. For example, two entries give "K1: v1\nK2: v2".
							if(EX.Data.Count > 0)
							{
								foreach(System.Collections.DictionaryEntry entry in EX.Data)
								{
									if(entry.Value != null)
									{
										if(Data.Length > 0)
											Data += '\n';
										Data += entry.Key + ": " + entry.Value;
									}
								}
							}
							if(EX.InnerException != null)
							{
								if(Data.Length > 0)
									Data += '\n';
								Data += "InnerException" + ": " + EX.InnerException.Message;
							}

							string stack = Errors.GetCurrentStack(2);
							if(!string.IsNullOrEmpty(stack))
							{
								if(Data.Length > 0)
									Data += '\n';
								Data += "CurrentStack" + ": " + stack;
							}
							#endregion

							// Owner is the Mail of the sender's SupportAttribute, or of
							// SupportAttribute.Default when none is found.
							GardaRia.Web.Services.Client.SupportWebService.IssueEx issue = new GardaRia.Web.Services.Client.SupportWebService.IssueEx()
							{
								CreateDate = DateTime.Now,
								Type = EX.GetType().FullName,
								Message = EX.Message,
								Description = EX.ToString(),
								Machine = System.Environment.MachineName,
								User = User ?? "",
								Client = Client ?? "",
								Assembly = sender.GetType().FullName,
								Owner = (SupportAttribute.GetCustomAttribute(sender) ?? SupportAttribute.Default).Mail,
								Data = Data,
								ProductVersion = ProductVersion,
								Kind = IssueKind.Error,
								Process = ProcessName()
							};

							Output(issue);

							// Unlike SendAllAsync, this thread is not marked as a background
							// thread.
							if(background)
								new Thread(() => SendIssue(issue)).Start();
							else
								SendIssue(issue);
						}
						catch(Exception ex)
						{
							Debug.WriteLine(ex.Message, ex.GetType().FullName);
						}
					}
					finally
					{
						// protecting from spam
						LastSentTime = DateTime.Now;
						// sending diagnostic  data once
						if(!sentDiagnostic)
						{
							// The flag is set before the call, so this path starts the diagnostic
							// send at most once per process.
							sentDiagnostic = true;
							DiagnosticData.SendAllAsync();
						}
					}
				}
			}
		}

		private static void Output(GardaRia.Web.Services.Client.SupportWebService.IssueEx issue)
		{
			StringBuilder sb = new StringBuilder();
			// The block is framed by 30 dashes on each side of the title and a closing line of 75
			// dashes.
			sb.Append(string.Empty.PadLeft(30, '-')).Append("ERROR DETAILS").AppendLine(string.Empty.PadLeft(30, '-'));
			sb.Append("ASSEMBLY: ").AppendLine(issue.Assembly);
			sb.Append("TYPE: ").AppendLine(issue.Type);
			sb.AppendLine("MESSAGE: ").AppendLine(issue.Message);
			sb.AppendLine("DESCRIPTION: ").AppendLine(issue.Description);
			sb.AppendLine("DATA: ").AppendLine(issue.Data);
			sb.AppendLine("PROCESS: ").AppendLine(issue.Process);
			sb.AppendLine(string.Empty.PadLeft(75, '-'));
			Debug.WriteLine(sb.ToString());
		}

		#region IssuesHelpers

		/// <summary>
		/// Single-character codes stored in IssueEx.Kind; only Diagnostic adds Data to the
		/// fingerprint.
		/// </summary>
		private static class IssueKind
		{
			public const char Diagnostic = 'D';
			public const char Error = 'E';
		}

		/// <summary>
		/// The duplicate fingerprint is the gzip of the kind, assembly, type, owner and description
		/// lines, plus the Data line for diagnostics. Message, error Data, dates, machine, user and
		/// client are left out, so reports that differ only there count as the same issue.
		/// </summary>
		private static byte[] IssueToBin(GardaRia.Web.Services.Client.SupportWebService.IssueEx Issue)
		{
			if(Issue == null)
				return null;

			StringBuilder sb = new StringBuilder();

			sb.AppendLine(Issue.Kind.ToString());
			sb.AppendLine(Issue.Assembly ?? "");
			sb.AppendLine(Issue.Type ?? "");
			sb.AppendLine(Issue.Owner ?? "");
			sb.AppendLine(Issue.Type ?? "");
			sb.AppendLine(Issue.Description ?? "");
			if(Issue.Kind == IssueKind.Diagnostic)
				sb.AppendLine(Issue.Data ?? "");

			var bytes = Encoding.UTF8.GetBytes(sb.ToString());

			using(MemoryStream ms = new MemoryStream())
			{
				// leaveOpen is true, so ms is still readable after the gzip stream is closed.
				// Closing it first writes out the final compressed block before ToArray.
				using(System.IO.Compression.GZipStream stream = new System.IO.Compression.GZipStream(ms, System.IO.Compression.CompressionMode.Compress, true))
				{
					stream.Write(bytes, 0, bytes.Length);
					stream.Close();
				}
				bytes = ms.ToArray();
			}

			return bytes;
		}

		private static string IssueToHash(byte[] issueBytes)
		{
			if(issueBytes == null || issueBytes.Length <= 0)
				return null;
			// The Base64 MD5 of the compressed bytes serves only as a bucket key; the exact bytes
			// are compared afterwards.
			MD5 md5 = new MD5CryptoServiceProvider();
			using(md5)
			{
				return Convert.ToBase64String(md5.ComputeHash(issueBytes));
			}
		}

		private static bool EnqueueIssue(GardaRia.Web.Services.Client.SupportWebService.IssueEx Issue)
		{
			// Security CheckSum
			// no spam - no tiem sending bugs
			if(Issue == null)
				return false;

			// Each hash maps to the list of fingerprints with that hash. Comparing byte by byte
			// means a hash collision does not hide a distinct issue.
			if(SentIssues == null)
				SentIssues = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<byte[]>>(StringComparer.CurrentCulture);

			var bytes = IssueToBin(Issue);
			var hash = IssueToHash(bytes);
			if(string.IsNullOrEmpty(hash))
				return false;

			System.Collections.Generic.List<byte[]> items;
			if(!SentIssues.TryGetValue(hash, out items))
			{
				items = new System.Collections.Generic.List<byte[]>();
				SentIssues.Add(hash, items);
			}
			bool equals;
			// check duplicated
			foreach(var item in items)
				if(item != null && item.Length == bytes.Length)
				{
					equals = true;
					for(int i = 0; i < item.Length; i++)
					{
						if(!equals)
							break;
						if(!(item[i] == bytes[i]))
							equals = false;
					}
					if(equals)
						return false; // exactly the same issue is found
				}

			// The fingerprint is recorded before any send attempt, so even a failed send blocks
			// later identical issues.
			items.Add(bytes);
			return true;
		}

		public static bool SendIssue(
			string Assembly
			, string Client
			, DateTime CreateDate
			, string Data
			, string Description
			, char Kind
			, string Machine
			, string Message
			, string Owner
			, int ProductVersion
			, string Type
			, string User
			, string Process
			)
		{
			return SendIssue(
				new GardaRia.Web.Services.Client.SupportWebService.IssueEx()
				{
					Assembly = Assembly
					, Client = Client
					, Data = Data
					, Kind = Kind
					, Machine = Machine
					, Message = Message
					, Owner = Owner
					, Type = Type
					, User = User
					, Description = Description
					, ProductVersion = ProductVersion
					, CreateDate = CreateDate
					, Process = Process
				});
		}
		private static bool SendIssue(GardaRia.Web.Services.Client.SupportWebService.IssueEx Issue)
		{
			bool result = false;
			// While another send holds the flag, this returns false without sending;
			// SendDiagnostic counts that as a failed try.
			if(sendingIssue) // spam
				return false;
			try
			{
				sendingIssue = true;

				#region Event

				try
				{
					// Returning here still runs the finally block, which clears the flag.
					if(!IsNetworkAvailable)
						return false;

					if(BeforeSendIssue != null)
					{
						var args = new SendIssueEventArgs(
							Issue.Assembly
							, Issue.Client
							, Issue.CreateDate
							, Issue.Data
							, Issue.Description
							, Issue.Kind
							, Issue.Machine
							, Issue.Message
							, Issue.Owner
							, Issue.ProductVersion
							, Issue.Type
							, Issue.User
							, Issue.Process
							);
						BeforeSendIssue(typeof(SupportService), args);
						// A cancel counts as success so that callers' retry loops stop.
						if(args.Cancel) return true; // not sent because cancelled - success
					}
				}
				catch(Exception ex)
				{
					// Exceptions thrown by handlers are logged, and sending continues.
					Debug.WriteLine(ex.Message, ex.GetType().FullName);
				}
				#endregion

				// If CreateService fails all five attempts, nothing is sent and the result stays
				// false. A duplicate issue makes the method return true before any call to the
				// service.
				using(var service = CreateService())
				{
					// send Issue
					if(service != null)
					{
						// prevent spam while server is down
						if(!EnqueueIssue(Issue))
							return true;

						// Up to three attempts; a positive value returned by the service counts as
						// success.
						for(int i = 0; i < 3; i++)
						{
							try
							{
								result = service.SendIssue(Issue) > 0;
								if(result)
									break;
							}
							catch(System.Threading.ThreadAbortException)
							{
								return false; // no success yet
							}
							catch(Exception ex)
							{
								Debug.WriteLine(ex.Message, ex.GetType().FullName);
								result = false; // no success yet
							}
						}

					}
				}
			}
			finally
			{
				sendingIssue = false;
			}
			return result;
		}

		#endregion

		static GardaRia.Web.Services.Client.SupportWebService.SupportService CreateService()
		{
			GardaRia.Web.Services.Client.SupportWebService.SupportService result = null;
			// Up to five attempts to create the client, with no pause between them.
			for(int i = 0; i < 5; i++)
			{
				if(result != null)
					break;
				try
				{
					result = GardaRia.Web.Services.Client.ServiceFactory.Instance.CreateSupportService();
				}
				catch(Exception ex)
				{
					Debug.WriteLine(ex.Message, ex.GetType().FullName);
				}
			}
			return result;
		}
		#endregion

		public static void SendDiagnostic(Type sender, string Data)
		{
			// A null sender or empty data does nothing.
			if(sender != null && !string.IsNullOrEmpty(Data))
			{
				try
				{
					// Kind is Diagnostic, so Data is part of the fingerprint: the same text from
					// the same type is sent only once.
					var issue = new GardaRia.Web.Services.Client.SupportWebService.IssueEx()
					{
						CreateDate = DateTime.Now,
						Type = "Diagnostic",
						Message = "",
						Description = "",
						Machine = System.Environment.MachineName,
						User = User ?? "",
						Client = Client ?? "",
						Assembly = sender.FullName,
						Owner = (SupportAttribute.GetCustomAttribute(sender) ?? SupportAttribute.Default).Mail,
						Data = Data,
						ProductVersion = ProductVersion,
						Kind = IssueKind.Diagnostic,
						Process = ""
					};
					// Up to three tries, with a 5-second sleep after each failed one, including
					// when another send holds the flag.
					for(int i = 0; i < 3; i++)
					{
						if(SendIssue(issue))
							break;
						System.Threading.Thread.Sleep((int)(new TimeSpan(0, 0, 0, 5, 0).TotalMilliseconds));
					}
				}
				catch(Exception ex)
				{
					Debug.WriteLine(ex.Message, ex.GetType().FullName);
				}
			}
		}

		#region Properties

		/// <summary>
		/// Value used while EnableSendErrors has never been set.
		/// </summary>
		const bool ENABLED = true;

		public static bool IsNetworkAvailable
		{
			get
			{
				bool isAvailable = false;

				try
				{
					isAvailable = Network.IsNetworkAvailable;
					if(!isAvailable)
						System.Diagnostics.Debug.WriteLine("NETWORK IS UNAVAILABLE", "WARNING");
				}
				catch(Exception ex)
				{
					System.Diagnostics.Debug.WriteLine(ex.Message, ex.GetType().FullName);
					isAvailable = false;
				}
				return isAvailable;
			}
		}

		/// <summary>
		/// Errors are disabled once more than this many arrive, each within a minute of the
		/// previous one.
		/// </summary>
		const int SendErrorsThreshold = 50;
		static bool sentDiagnostic = false;
		static bool sendingIssue = false;
		static bool? enableSendErrors;
		static string client;
		static string processName;
		static DateTime? LastSentTime;
		static int? productVersion;
		static int ThresholdErrorsCount;
		static string user;
		static System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<byte[]>> SentIssues;

		public static bool EnableSendErrors
		{
			get
			{
				return enableSendErrors ?? ENABLED;
			}
			set
			{
				enableSendErrors = value;
			}
		}
		public static string Client
		{
			get { return client; }
			// Write-once: the first non-empty value sticks and later sets are ignored.
			set { if(string.IsNullOrEmpty(client) && !string.IsNullOrEmpty(value)) client = value; }
		}
		public static string User
		{
			get { return user; }
			set { if(string.IsNullOrEmpty(user) && !string.IsNullOrEmpty(value)) user = value; }
		}
		public static int ProductVersion
		{
			get { return productVersion ?? 0; }
			// Only a value above 10 is accepted, and only once; while unset, the getter returns 0.
			set { if(productVersion == null && value > 10) productVersion = value; }
		}
		#endregion
		#region ApplicationProperties

		/// <summary>
		/// Handlers can set Cancel on the arguments to skip the send, which then counts as
		/// successful.
		/// </summary>
		public static event EventHandler<SendIssueEventArgs> BeforeSendIssue;
		public static Version ApplicationVersion { get; set; }
		#endregion
	}
}
