/*
 * Keeps at most one current watcher, which polls the tags service about once a minute on a
 * background thread to see whether one tag has changed. It calls a handler whenever that answer
 * flips. Assign disposes any previous watcher and installs a new one for a positive ID, and Resign
 * disposes and clears it. Polling starts only on the first read of Status, and disposal stops the
 * loop within about a second and drops the handler.
 */
using Talnenor.Server.Client.Properties;
using GardaRia.Web.Services;
using GardaRia.Web.Services.Client.TagsWebService;
using System;
using Diagnostic;
using System.CodeDom.Compiler;
using System.Threading;

namespace Talnenor.Server.Client
{
	public sealed class TagCollaborationWatcher :
		IDisposable
	{

		/// <summary>
		/// Null until the first successful poll, and Status reports false until then.
		/// </summary>
		private bool? status;
		private static TagCollaborationWatcher current;
		private long id;
		private ChangedEventHandler handler;

		public static TagCollaborationWatcher Current
		{
			get => current;
			private set => current = value;
		}

		public sealed class ChangedEventArgs : EventArgs
		{
			private long id;
			private bool status;

			internal ChangedEventArgs(long ID, bool Status) : this()
			{
				if (ID <= 0)
					throw new ArgumentOutOfRangeException("ID");
				this.ID = ID; this.Status = Status;
			}

			private ChangedEventArgs()
			{
				ID = 0L; Status = false;
			}

			public long ID
			{
				get => id;
				private set => id = value;
			}
			public bool Status
			{
				get => status;
				private set => status = value;
			}

			public static readonly ChangedEventArgs Empty = new ChangedEventArgs();
		}
		public delegate void ChangedEventHandler(object sender, ChangedEventArgs e);
		/// <summary>
		/// A non-positive ID leaves no watcher installed, and the method returns null.
		/// </summary>
		public static TagCollaborationWatcher Assign(long ID, ChangedEventHandler Handler)
		{
			if (Current != null)
			{
				((IDisposable)Current).Dispose();
				Current = null;
			}

			if (ID > 0)
				Current = new TagCollaborationWatcher(ID, Handler);

			return Current;
		}

		public static void Resign()
		{
			if (Current != null)
				((IDisposable)Current).Dispose();
			Current = null;
		}

		private bool Disposed = false;
		private bool Started = false;

		public bool Status
		{
			get
			{
				if (Disposed)
					return false;

				if (!Started)
					Start();

				return status ?? false;
			}
			// OnChanged fires only when the value actually differs, including the first poll that
			// moves it from null to a value.
			private set
			{
				if (Disposed)
					return;

				var oldValue = status;
				status = value;

				if (oldValue != status)
					OnChanged();
			}
		}
		public long ID
		{
			get => id;
			private set => id = value;
		}
		public ChangedEventHandler Handler
		{
			get => handler;
			private set => handler = value;
		}

		private TagCollaborationWatcher(long ID, ChangedEventHandler Handler)
		{
			if (ID <= 0L)
				throw new ArgumentNullException(nameof(ID));

			this.ID = ID; this.Handler = Handler;
		}

		/// <summary>
		/// The finalizer runs the same Dispose path, and Dispose then suppresses finalization.
		/// </summary>
		~TagCollaborationWatcher() => ((IDisposable)this).Dispose();
		void IDisposable.Dispose()
		{
			if (Disposed)
				return;

			try
			{
				Disposed = true; Handler = null;
			}
			catch (Exception)
			{ }
			finally
			{
				GC.SuppressFinalize(this);
			}
		}

		/// <summary>
		/// Returns null when the watcher is disposed or the tags service call throws, so a failed
		/// poll leaves Status unchanged.
		/// </summary>
		private bool? HasChangesFunction()
		{
			bool? hasChanges = null;
			try
			{
				if (!Disposed)
					hasChanges = TagsService.Instance.HasTagChanged(ID);
			}
			catch (Exception exception)
			{
				Errors.OnError(this, exception);
				hasChanges = null;
			}
			return hasChanges;
		}

		private void OnChanged()
		{
			try
			{
				if (Handler != null)
					if (!Disposed)
						Handler(this, new ChangedEventArgs(ID, Status));
			}
			catch (Exception exception)
			{
				Errors.OnError(this, exception);
			}
		}

		/// <summary>
		/// Each round polls once and then sleeps for up to 60 one-second steps. Disposed is checked
		/// before every step, so disposal ends the thread within about a second.
		/// </summary>
		private void Procedure()
		{
			try
			{
				while (!Disposed)
				{
					{
						var hasChanges = HasChangesFunction();
						if (hasChanges.HasValue)
							Status = hasChanges.Value;
					}

					for (int i = 0; i < 60; Thread.Sleep(new TimeSpan(0, 0, 1)), i++)
						if (Disposed)
							break;
				}
			}
			catch (ThreadAbortException)
			{ }
			catch (Exception exception)
			{
				Errors.OnError(this, exception);
			}
		}

		/// <summary>
		/// Started is set before the thread is created, so later reads of Status do not start
		/// another polling thread.
		/// </summary>
		private void Start()
		{
			if (Started || Disposed)
				return;

			Started = true;

			new Thread(Procedure) { IsBackground = true }.Start();
		}
	}
}
