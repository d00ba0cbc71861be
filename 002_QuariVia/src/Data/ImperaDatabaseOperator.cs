/*
 * Decides whether the user database can be used and caches the answer in one shared instance.
 * Validation needs a registration, runs database setup and checks that the configured data source
 * file exists; any of these failures terminates the application. A registration change calls
 * Disconnect, which clears the cached result and resets Settings so that the next check validates
 * again.
 */
using System;
using QuariVia.Assistants;
using QuariVia.Configurations;
using Talnenor.Installer.Database;

namespace QuariVia.Data
{
	public sealed class ImperaDatabaseOperator
	{
		public static readonly ImperaDatabaseOperator Instance = new ImperaDatabaseOperator();
		bool databaseValidated;
		bool validating;
		bool? isDatabaseOperational;
		/// <summary>
		/// The constructor sets this so that the static Disconnect can reach the shared Instance.
		/// </summary>
		static ImperaDatabaseOperator instance;

		public string DataSource
		{
			get { return Settings.ImperaDataSource; }
		}

		#region Constructor
		private ImperaDatabaseOperator()
		{
			instance = this;
			SignupAssistant.InternalRegistrationChanged += OnRegistrationChanged;
		}

		private void OnRegistrationChanged(object sender, EventArgs eventArgs)
		{
			// Exceptions from Disconnect are swallowed so that they do not reach the event raiser.
			try
			{
				Disconnect();
			}
			catch
			{
			}
		}
		#endregion
		
		public bool IsDatabaseOperational
		{
			get
			{
				// Only a cached true is kept, so every read after a failure validates again.
				if (isDatabaseOperational != true)
					isDatabaseOperational = null;

				if (isDatabaseOperational == null)
					IsDatabaseOperational = validateDatabase();

				return isDatabaseOperational == true;
			}
			private set
			{
				isDatabaseOperational = value;

				// On failure, the ProductUpdate value under the current-user registry key is set
				// to an empty string.
				if(!value)
					GardaRia.Utils.Registry.SetValue(GardaRia.Utils.Registry.CurrentUserRegistryKeyFullName, "ProductUpdate", "");
			}
		}

		public void ValidateDatabase() 
		{
			if(validating) return;

			databaseValidated = false;
			isDatabaseOperational = null;

			IsDatabaseOperational = validateDatabase();
		}

		private bool validateDatabase()
		{
			// A nested call made while validation is in progress reports success instead of
			// recursing.
			if (validating) return true;
			try
			{
				validating = true;
				if (databaseValidated)
					return true;
			
				if (!Settings.HasRegistration)
					return false;

				if (Configuration.IsApplicationTerminated)
					Settings.ProductUpdate = 0;
			
				if (!Talnenor.Installer.Database.General.SetupDatabases(ApplicationPath.SetupDbAppPath, LiveBox.LiveBoxApplication.IsInLiveDox))
				{
					Configuration.TerminateApplication("Cannot setup databases");
				}
				else if (string.IsNullOrEmpty(DataSource))
				{
					Configuration.TerminateApplication("User database is undefined");
				}
				else if (!Talnenor.Installer.Database.Helpers.FileHelper.FileExists(DataSource))
				{
					Configuration.TerminateApplication("Database '" + System.IO.Path.GetFileName(DataSource) + "' is not found");
				}
				
				// Any of the three checks above may have terminated the application, so the result
				// is not marked as validated.
				if(Configuration.IsApplicationTerminated)
					return false;
				
				databaseValidated = true;
                return true;
            }
			finally
			{
				// Cleared even if an exception is thrown, so later validations are not blocked.
				validating = false	;
			}
		}

		#region INTERNAL

		internal static bool Disconnect()
		{
			if (instance == null)
				return false;

			var previousValue = instance.databaseValidated;

			instance.databaseValidated = false;
			instance.isDatabaseOperational = null;

			Settings.Reset();

			// Returns true only if a validated database was actually dropped.
			if (!previousValue)
				return false;

			return true;
		}

		#endregion
	}
}
