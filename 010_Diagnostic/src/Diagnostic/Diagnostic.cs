/*
 * Collects diagnostic text from generator callbacks registered per type and sends each result to
 * the support service on a background thread. The Items registry maps a type to one generator. Add
 * extends the registry, and SendAllAsync starts a thread that runs SendAll. SendAll takes a
 * snapshot of the registry and calls each generator in turn. It raises BeforeSend once, just
 * before the first generator call, and raises ProgressUpdated before passing non-empty text to
 * SupportService.SendDiagnostic. AfterSend is raised in a finally block. The three raise helpers
 * catch any exception from subscribers and write it to debug output, so a faulty handler cannot
 * stop a run.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Diagnostic.Properties;
using System.Diagnostics;

namespace Diagnostic
{
	public delegate string GenerateDiagnosticDataMethod();

	public static class DiagnosticData
	{
		public sealed class ProgressUpdatedEventArgs : EventArgs
		{
			public static readonly ProgressUpdatedEventArgs Empty = new ProgressUpdatedEventArgs();

			private ProgressUpdatedEventArgs()
			{
			}

			/// <summary>
			/// Index is 1-based and must lie in 1..Total, so with Total 2 both Index 0 and Index 3
			/// throw.
			/// </summary>
			internal ProgressUpdatedEventArgs(Type Sender, int Total, int Index)
				: this()
			{
				if(Sender == null)
					throw new ArgumentNullException("Sender");
				if(Total <= 0)
					throw new ArgumentOutOfRangeException("Total");
				if(Index <= 0 || Index > Total)
					throw new ArgumentOutOfRangeException("Index");
				this.Sender = Sender;
				this.Total = Total;
				this.Index = Index;
			}

			public Type Sender { get; private set; }

			public int Total { get; private set; }

			public int Index { get; private set; }
		}
		/// <summary>
		/// Keyed by type, so each type has at most one generator; two generators are registered
		/// from the start.
		/// </summary>
		static readonly Dictionary<Type, GenerateDiagnosticDataMethod> Items =
			new Dictionary<Type, GenerateDiagnosticDataMethod>
				{
					{typeof(Errors), Errors.GenerateDiagnosticData}
					,{typeof(Diagnostic.Debug), Diagnostic.Debug.GenerateDiagnosticData}
				};
		public delegate void ProgressUpdatedEventHandler(ProgressUpdatedEventArgs e);
		public static event ProgressUpdatedEventHandler ProgressUpdated;
		public static event EventHandler AfterSend;
		public static event EventHandler BeforeSend;

		private static void OnProgressUpdated(ProgressUpdatedEventArgs e)
		{
			try
			{
				if(e != null && ProgressUpdated != null)
					ProgressUpdated(e);
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex);
			}
		}

		private static void OnAfterSend()
		{
			try
			{
				if(AfterSend != null)
					AfterSend(typeof(DiagnosticData), EventArgs.Empty);
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex);
			}
		}

		private static void OnBeforeSend()
		{
			try
			{
				if(BeforeSend != null)
					BeforeSend(typeof(DiagnosticData), EventArgs.Empty);
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex);
			}
		}

		public static void Add(Type sender, GenerateDiagnosticDataMethod method)
		{
			if(sender == null)
				throw new ArgumentNullException("sender");
			if(method == null)
				throw new ArgumentNullException("method");
			// Registering a type that is already present keeps the existing method, and the new
			// one is dropped without notice.
			if(!Items.ContainsKey(sender))
				Items.Add(sender, method);
		}

		public static void SendAllAsync()
		{
			// The thread is marked as a background thread, so it will not keep the process alive
			// at exit.
			new Thread(SendAll) { IsBackground = true, Name = "SendAllAsync" }.Start();
		}

		private static void SendAll()
		{
			bool sentBefore = false;
			try
			{
				#region Duplicate
				// The loop enumerates a copied array rather than the live dictionary.
				KeyValuePair<Type, GenerateDiagnosticDataMethod>[] inputs = null;

				// With nothing registered the method returns here: the finally block still raises
				// AfterSend, but BeforeSend is never raised.
				if(Items.Count > 0)
				{
					inputs = new KeyValuePair<Type, GenerateDiagnosticDataMethod>[Items.Count];
					((System.Collections.ICollection)Items).CopyTo(inputs, 0);
				}
				else
					return;

				#endregion

				int index = 1;
				foreach(var input in inputs)
				{
					Type sender = input.Key;
					var method = input.Value;
					string diagnostic = null;

					if(method != null)
					{
						try
						{
							// BeforeSend fires at most once per run, and only if there is at least
							// one non-null generator.
							if(!sentBefore)
							{
								OnBeforeSend();
								sentBefore = true;
							}
							// If a generator throws, the catch below turns the exception's type,
							// message and text into the diagnostic, so the failure itself is
							// reported.
							diagnostic = method();
						}
						catch(Exception ex)
						{
							// Error in error handling !!!
							diagnostic = ex.GetType().FullName + ": " + ex.Message + ".\n" + ex.ToString();
						}
					}
					if(!string.IsNullOrEmpty(diagnostic))
					{
						// Total is Items.Count and Index is the 1-based position in the snapshot.
						// For example, the third of three items reports 3/3. Items whose text is
						// empty still advance the index.
						OnProgressUpdated(new ProgressUpdatedEventArgs(sender, Items.Count, index));
						SupportService.SendDiagnostic(sender, diagnostic);
					}
					index++;
				}
			}
			catch(Exception ex)
			{
				Debug.WriteLine(ex.Message, ex.GetType().FullName);
			}
			finally
			{
				// Runs after an early return or a caught exception as well.
				OnAfterSend();
			}
		}
	}
}
