/*
 * Reports document activity from this client to a remote documents-monitor web service through one
 * lazily created instance. A report needs a valid UID and a positive result from
 * Documents.Instance.UpdateDocument. It then gains the client UID and local user and is sent as an
 * integer action once AssertIsServiceAvailable succeeds. The overrides supply the base class with
 * service creation, the availability echo call, suspension and version.
 */
using System;
using Talnenor.Server.API;
using GardaRia.Web.Services;
using GardaRia.Web.Services.Client;
using ClientService = GardaRia.Web.Services.Client.DocumentsMonitorWebService.DocumentsMonitorService;

namespace Talnenor.Server.Client
{
    [Diagnostic.Support("support@vendor.example")]
	internal sealed class DocumentsMonitor : BaseService<ClientService>, IDocumentsMonitor, IService
	{
		#region Fields (1) 

		private static DocumentsMonitor instance;


		#endregion Fields 

		#region Constructors (1) 

		private DocumentsMonitor()
		{
		}

		#endregion Constructors 

		#region Properties (4) 

		protected override bool Suspend
		{
			get
			{
				return ServicesNeutralizer.SuspendDocumentsMonitorService;
			}
		}

		public static DocumentsMonitor Instance
		{
			get
			{
				// The instance is built on first access, and later calls return the same object.
				if (instance == null)
					instance = new DocumentsMonitor();

				return instance;
			}
		}

		protected override int Version
		{
			get
			{
				return API.General.Version;
			}
		}

		#endregion Properties 

		#region Methods (6) 

		// Public Methods (2) 

		void IDocumentsMonitor.Report(string UID, DocumentAction Activity)
		{
			// Invalid or unknown documents are dropped silently rather than raising an error.
			if (!CanExecute(UID))
				return;

			string client = General.ClientUID;
			string user = General.LocalUser;

			Report(client, user, UID, Activity);
		}

		public override void Abort()
		{
			try
			{
				if (this.Service != null)
					Service.Abort();
			}
			catch
			{ /* Do nothing. */ }
		}

		// Internal Methods (3) 

		protected override void Dispose()
		{
			try
			{
				if (this.service != null)
				{
					this.service.Close();
					this.service.Dispose();
				}
			}
			catch
			{ /* Do nothing. */ }
			finally
			{
				// Runs even when Close or Dispose throws, so base cleanup is never skipped.
				base.Dispose();
			}
		}

		protected override ClientService CreateService()
		{
			Services.Init();
			return ServiceFactory.Instance.CreateDocumentsMonitorService();
		}

		protected override int InvokeIsAvailableMethod(ClientService Service, int Echo)
		{
			if (Service == null)
				throw new ArgumentNullException("Service");

			return Service.IsAvailable(Echo);
		}

		// Private Methods (1) 

		private void Report(string Client, string User, string UID, DocumentAction Activity)
		{
			if (string.IsNullOrEmpty(Client))
				throw new ArgumentNullException("Client");

			if (string.IsNullOrEmpty(User))
				throw new ArgumentNullException("User");

			if (string.IsNullOrEmpty(UID))
				throw new ArgumentNullException("UID");

			// An empty string throws, but DocumentAction.None returns quietly without contacting
			// the service.
			if (Activity == DocumentAction.None)
				return;

			ClientService service;

			if (!AssertIsServiceAvailable(out service))
				return;

			// The enum travels as its integer value.
			service.ReportActivity(Client, User, UID, (int)Activity);
		}

		#endregion Methods 

		#region Others (1) 

		private bool CanExecute(string UID)
		{
			if (!Validations.IsUID(UID))
				return false;

			long type = Documents.Instance.UpdateDocument(UID, false, null);
			// Zero or negative blocks the report; any positive value allows it.
			return type > 0;
		}

		#endregion Others 
	}
}
