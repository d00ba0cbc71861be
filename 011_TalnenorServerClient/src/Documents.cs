/*
 * Keeps a local SQLite documents table in step with a remote documents web service. An upload
 * first sends the row's metadata as XML (GetDocumentRow, then UpdateDocument). It then checks the
 * server lock, gzip-compresses the file to a temporary file and streams it in 64 KB chunks through
 * BeginWrite, Write and EndWrite, and finally records the outcome in the local row. Failed uploads
 * stay marked pending with their path so ExecutePendingUploads can retry them. Each remote call
 * packs arguments into a Request and hands it with a matching private adapter to GetResponse;
 * exceptions go to OnError and the call yields false, zero or null.
 */
#define DEBUG

using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using System.Data.Common;
using System.Linq;


using GardaRia.Web.Services;
using GardaRia.Web.Services.Client;
using GardaRia.Web.Services.Client.DocumentsWebService;

using Talnenor.Server.Client.Helpers;
using Talnenor.Server.API;

using Diagnostic;
using Debug = System.Diagnostics.Debug;

using pelvevio.Impera;
namespace Talnenor.Server.Client {
	[Support("support@vendor.example")]
	internal sealed class Documents : BaseService<DocumentsService> , IDocumentsService {
            /// <summary>
            /// Raised from UpdateDocument with the XML row just before it is sent, so listeners see
            /// the outgoing payload.
            /// </summary>
            public event EventHandler<SoapRequestEventArgs> SoapRequest;

            /// <summary>
            /// Handler exceptions go to Errors.OnError instead of propagating, so a failing
            /// listener does not stop the update that raised the event.
            /// </summary>
            private void OnSoapRequest(SoapRequestEventArgs e)
            {
                try
                {
                    if (this.SoapRequest != null)
                        this.SoapRequest(this, e);
                }
                catch (Exception Ex)
                {
                    Errors.OnError(this, Ex);
                }
            }
		/// <summary>
		/// Static and set to true. While true, UpdateDocument sends rows to the server, and a synch
		/// id of zero or less counts as failure in UpdateDocument and GetDocumentRow.
		/// </summary>
		private static readonly bool EnableUpdateDocument = true;


		private static Documents instance;


		public const string TABLE_NAME = "Documents";


		/// <summary>
		/// Local SQLite handle shared by every instance. Each pData read and update here targets
		/// TABLE_NAME with a WHERE clause built from an escaped UID or a numeric id.
		/// </summary>
		public static readonly pelvevio.sqlite32.CSQliteSvr32 pData = ImperaDb.Instance.Svr32;
		#region Constructor
		/// <summary>
		/// Created on first access through the private constructor; later accesses return the same
		/// object, and so the same Session and Uploading state.
		/// </summary>
		public static Documents Instance {
			get {
				if (instance == null)
					instance = new Documents();
				return instance;
			}
		}

		/// <summary>
		/// Any exception from aborting the underlying service is swallowed.
		/// </summary>
		public override void Abort() {
			try {
				if (this.Service != null)
					this.Service.Abort();
			}
			catch {}
		}

		protected override bool Suspend {
			get {
				return ServicesNeutralizer.SuspendDocumentsService;
			}
		}

		/// <summary>
		/// Services.Init runs before the factory is asked for the service proxy.
		/// </summary>
		protected override DocumentsService CreateService() {
			Services.Init();
			return ServiceFactory.Instance.CreateDocumentsService();
		}

		#endregion
		#region Constants

		/// <summary>
		/// Chunk size for both the compression copy and the upload loop, so each Write call sends
		/// at most 65,536 bytes.
		/// </summary>
		private const int BufferSize = 64 * 1024;
		/// <summary>
		/// True for the duration of UploadDocument(UID, FullPath); a second call made while it is
		/// set returns false at once.
		/// </summary>
		private bool Uploading = false;

		#endregion
		#region Constructor

		/// <summary>
		/// Generated once per instance in "d" format and sent with the BeginWrite, BeginRead,
		/// UpdateDocument and Delete requests.
		/// </summary>
		readonly String Session;

		private Documents() {
			Session = Guid.NewGuid().ToString("d");
		}

		/// <summary>
		/// The inner try swallows Close and Dispose failures, and the finally makes base.Dispose
		/// run regardless.
		/// </summary>
		protected override void Dispose() {
			try {
				try {
					if (this.service != null) {
						this.service.Close();
						this.service.Dispose();
					}
				}
				catch {}
			}
			finally {
				base.Dispose();
			}
		}

		#endregion
		#region Methods


		/// <summary>
		/// Clears the out value before delegating to the base implementation.
		/// </summary>
		protected override bool GetResponse<ResponseT,RequestT>(RequestT e,GetResponseDelegate<ResponseT,RequestT> getResponse,out ResponseT response) {
			response = default(ResponseT);
			return base.GetResponse<ResponseT,RequestT>(e,getResponse,out response);
		}

		protected override int InvokeIsAvailableMethod(DocumentsService Service,int Echo) {
			if (Service == null)
				throw new ArgumentNullException("Service");
			return Service.IsAvailable(Echo);
		}

		protected override int Version { get {
			return Talnenor.Server.API.General.Version;
		}}

		/// <summary>
		/// Returns a GUID only when the text is longer than 30 characters and parses. A
		/// 36-character "d" form parses; null, empty, short or malformed text yields null.
		/// </summary>
		public static Guid? TryParse(String File) {
			Guid? TryGetFile = null;
			try {
				if (!String.IsNullOrEmpty(File) && File.Length > 30)
					TryGetFile = new Guid(File);
			}
			catch (Exception) {
				TryGetFile = null;
			}
			return TryGetFile;
		}

		/// <summary>
		/// Doubles single quotes so the value can sit inside a quoted SQL literal, turning O'Neil
		/// into O''Neil; null stays null.
		/// </summary>
		private static String EscapeSql(String value) {
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Asks the server to open a write handle for UID on behalf of this client, user and
		/// session. The handle arrives as text and TryParse turns it into a GUID; a failed call or
		/// unparsable reply gives null.
		/// </summary>
		private Guid? BeginWrite(string UID) {
			Guid? File = null;

			if (String.IsNullOrEmpty(UID))
				throw new ArgumentNullException("UID");

			try {
				Debug.Write("BeginWrite(" + UID + ")", Documents.TABLE_NAME);

                Response<String> Response;
				Request request = new Request();
				request["UID"] = UID;
				request["Client"] = General.ClientUID;
				request["User"] = General.LocalUser;
				request["Session"] = this.Session;
				if (GetResponse(request,BeginWrite,out Response))
					File = TryParse((String)Response);

				if (!File.HasValue)
					Debug.WriteLine(" RETURNS EMPTY");
				else
					Debug.WriteLine(" RETURNS <" + File.Value.ToString("d") + ">");
			}
			catch (Exception Error) {
				Debug.WriteLine(" <-- FAILED");
				OnError(Error);
			}
			return File;
		}

		/// <summary>
		/// Closes a write handle; UploadDocument passes Terminate as true when the transfer failed.
		/// Returns the server's Boolean, or false when the call fails.
		/// </summary>
		private bool EndWrite(Guid File,bool Terminate) {
			bool R = false;
			if (File.Equals(Guid.Empty))
				throw new ArgumentOutOfRangeException("File");
			try {
				Debug.Write("EndWrite(" + File.ToString("d") + ")", Documents.TABLE_NAME);

                Response<Boolean> Response;
				Request request = new Request();
				request["File"] = File.ToString("d");
				request["Terminate"] = Terminate;
				if (GetResponse(request,EndWrite,out Response))
					R = (Boolean)Response;
				Debug.WriteLine(" RETURNS <" + R + ">");
			}
			catch (Exception Error) {
				Debug.WriteLine(" <-- FAILED");
				OnError(Error);
			}
			return R;

		}

		/// <summary>
		/// Offset is the position in the remote file; Count is how many bytes of Data, starting at
		/// index 0, are valid.
		/// </summary>
		private Boolean Write(Guid File,Byte[] Data,Int32 Offset,Int32 Count) {
			bool R = false;
			if (File.Equals(Guid.Empty))
				throw new ArgumentOutOfRangeException("File");
			if (Count <= 0)
				throw new ArgumentOutOfRangeException("Count");
			if (Offset < 0)
				throw new ArgumentOutOfRangeException("Offset");
			if (Data == null || Data.Length <= 0)
				throw new ArgumentNullException("Data");
			if (Count > Data.Length)
				throw new ArgumentOutOfRangeException("Count");
			try {
				Byte[] OnWriteData = Data;
				// Sends a trimmed copy only when more than 16 KB of the buffer would go unused.
				// With a 65,536-byte buffer, a last chunk of 10,000 bytes leaves 55,536 spare and
				// is copied. A chunk of 60,000 leaves 5,536, so the full buffer goes out with
				// Count 60,000.
				if (Count < Data.Length && Data.Length - Count > 16 * 1024) {
					OnWriteData = new Byte[Count];
					Array.Copy(Data,OnWriteData,Count);
				}

				Debug.Write("Write(File:=" + File.ToString("d") + ",Data:={length=" +
					OnWriteData.Length + "}, Offset:=" + Offset + ", Count:=" + Count + ")", Documents.TABLE_NAME);

                Response<Boolean> Response;
				Request request = new Request();
				request["File"] = File.ToString("d");
				request["Data"] = OnWriteData;
				request["Offset"] = Offset;
				request["Count"] = Count;
				if (GetResponse(request,Write,out Response))
					R = (Boolean)Response;
				Debug.WriteLine(" RETURNS <" + R + ">");
			}
			catch (Exception Error) {
				Debug.WriteLine(" <-- FAILED");
				OnError(Error);
			}
			return R;
		}


		/// <summary>
		/// Read-side counterpart of BeginWrite, with the same request fields and the same GUID
		/// parsing.
		/// </summary>
		private Guid? BeginRead(String UID) {
			Guid? File = null;

			if (String.IsNullOrEmpty(UID))
				throw new ArgumentNullException("UID");

			try {
				Debug.Write("BeginRead(" + UID + ")", Documents.TABLE_NAME);

                Response<String> Response;
				Request request = new Request();
				request["UID"] = UID;
				request["Client"] = General.ClientUID;
				request["User"] = General.LocalUser;
				request["Session"] = this.Session;
				if (GetResponse(request,BeginRead,out Response))
					File = TryParse((String)Response);

				if (!File.HasValue)
					Debug.WriteLine(" RETURNS EMPTY");
				else
					Debug.WriteLine(" RETURNS <" + File.Value.ToString("d") + ">");
			}
			catch (Exception Error) {
				Debug.WriteLine(" <-- FAILED");
				OnError(Error);
			}
			return File;
		}

		private Boolean EndRead(Guid File,Boolean Terminate) {
			Boolean R = false;
			if (File.Equals(Guid.Empty))
				throw new ArgumentOutOfRangeException("File");
			try {
                Response<Boolean> Response;
				Request request = new Request();
				request["File"] = File.ToString("d");
				request["Terminate"] = Terminate;
				if (GetResponse(request,EndRead,out Response))
					R = (Boolean)Response;
			}
			catch (Exception Error) {
				OnError(Error);
			}
			return R;
		}

		/// <summary>
		/// Returns the bytes the server sends for Offset and Count on an open read handle, or null
		/// when the call fails or no response is obtained.
		/// </summary>
		private Byte[] Read(Guid File,Int32 Offset,Int32 Count) {
			Byte[] Result = null;
			if (File.Equals(Guid.Empty))
				throw new ArgumentOutOfRangeException("File");
			if (Count <= 0)
				throw new ArgumentOutOfRangeException("Count");
			if (Offset < 0)
				throw new ArgumentOutOfRangeException("Offset");
			try {

                Response<Byte[]> Response;
				Request request = new Request();
				request["File"] = File.ToString("d");
				request["Offset"] = Offset;
				request["Count"] = Count;
				if (GetResponse(request,Read,out Response))
					Result = (Byte[])Response;
			}
			catch (Exception Error) {
				OnError(Error);
			}
			return Result;
		}

		[DllImport("Kernel32.dll", EntryPoint = "DeleteFile", CharSet = CharSet.Unicode)]
		private static extern bool DeleteFile([In] [MarshalAs(UnmanagedType.LPWStr)] string path);

		/// <summary>
		/// Removes a local file on a best-effort basis: null or empty paths are ignored and
		/// failures only reach the debug log.
		/// </summary>
		private static void Delete(String Location) {
			if (!String.IsNullOrEmpty(Location)) {
				try {
					System.IO.File.Delete(Location); // managed delete: kernel32's DeleteFile is not there under Mono
				}
				catch (Exception Error) {
                    Debug.WriteLine(Error.Message, Error.GetType().FullName);
				}
			}
		}
		/// <summary>
		/// Checks the local uploaded flag, then records the path and clears the flags. It sends the
		/// metadata row, refuses a document the server reports locked, and transfers the content.
		/// Success also needs server confirmation and a URL.
		/// </summary>
		bool IDocumentsService.UploadDocument(String UID,String FullPath,Boolean Update,String CommandKey,Boolean Pending) {
			bool R = false;
			string Url = "";
			if (String.IsNullOrEmpty(UID))
				throw new ArgumentNullException(UID);
            Dictionary<String, Object> values = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);


            try
            {
                try
                {
                    String where = "[uid]='" + EscapeSql(UID) + "'";
                    // Already uploaded locally: the finally block still runs with R true, clearing
                    // uploadfilelocation and stamping uploadedtime.
                    if (Convert.ToBoolean(pData.SQlReadField(TABLE_NAME, "uploaded", where)))
                    {
                        R = true;
                        return true;
                    }
                    // A Pending caller only probes the uploaded flag; returning here with R false
                    // makes the finally block mark the row pending with FullPath.
                    if (Pending)
                        return false;
                    // Resets synched, uploaded and pending and stores the path before any remote
                    // call, so the file location is recorded even if the upload never finishes.
                    values.Clear();
                    values.Add("synched", false);
                    values.Add("uploaded", false);
                    values.Add("pending", false);
                    values.Add("uploadfilelocation", FullPath);
                    if (!pData.SQlUpdate(TABLE_NAME, "[uid]='" + EscapeSql(UID) + "'", values))
                        return false;

                    // UpdateDocument returns the server synch id; content is sent only once the
                    // metadata row exists on the server.
                    R = UpdateDocument(UID, Update, CommandKey) > 0;
                    if (R)
                    {
                        var LockExists = IsDocumentLocked(UID);
                        if (LockExists)
                        {
                            Debug.WriteLine("Document <" + UID + "> is locked", "DocumentsService");
                            R = false;
                            return false;
                        }
                        else
                            R = UploadDocument(UID, FullPath);
                    }
                    // Even after a successful transfer, the server must report the document
                    // uploaded and a non-empty URL must be derived, or the attempt counts as
                    // failed.
                    R = R && IsDocumentUploaded(UID);
                    R = R && !String.IsNullOrEmpty(Url = GetDocumentUrl(UID));
                }
                catch (Exception Ex)
                {
                    R = false;
                    OnError(Ex);

                }
            }
            finally
            {

                // Runs on every exit, early returns included. Success marks the row uploaded,
                // clears the path and saves the URL when one was obtained. Failure flags the row
                // pending with FullPath so GetUploadPending can select it again.
                values.Clear();
                if (R)
                {
                    values.Add("uploaded", true);
                    values.Add("pending", false);
                    values.Add("uploadfilelocation", "");
                    values.Add("uploadedtime", DateTime.Now);
                    if (!String.IsNullOrEmpty(Url))
                        values.Add("url", Url);
                }
                else
                {
                    values.Add("uploaded", false);
                    values.Add("pending", true);
                    values.Add("uploadfilelocation", FullPath);
                }
                pData.SQlUpdate(TABLE_NAME, "[uid]='" + EscapeSql(UID) + "'", values);
            }
			return R;
		}
		/// <summary>
		/// Files of zero bytes, or of more than 10,485,760 bytes, are rejected with a warning
		/// before any server call.
		/// </summary>
		private bool UploadDocument(String UID,String FullPath) {
			Boolean Result = false;
			Boolean Error = false;
			Guid? File = null;
			String TemporaryFileName = null;

			if (String.IsNullOrEmpty(FullPath))
				throw new ArgumentNullException("FullPath");
			if (String.IsNullOrEmpty(UID))
				throw new ArgumentNullException("UID");

            if (Uploading)
                return false;

			try {
                Uploading = true;
				Debug.WriteLine("UploadDocument: {" + UID + "} BEGIN");
				FileInfo Info = new FileInfo(FullPath);
				if (Info.Length <= 0) {
					Errors.OnWarning(this,new InvalidOperationException("attempt to upload zero length file"));
					return false;
				}
				if (Info.Length > (10 * 1024 * 1024)) {
					Errors.OnWarning(this,new InvalidOperationException("attempt to upload very large file"));
					return false;
				}
				String file = null;
				// When OnDocumentUpload returns false the upload is handled there. The result is
				// then true only if it produced a non-empty file value.
				if (!Services.OnDocumentUpload(FullPath,UID,out file)) {
					if (string.IsNullOrEmpty(file))
						return false;
					return true;
				}
				try {
					try {
						File = BeginWrite(UID);
						if (!File.HasValue)
							return false;

						// The whole file is gzip-compressed to a temporary file first, so the
						// offsets sent to Write are positions in the compressed data, not in the
						// original file.
						TemporaryFileName = Path.GetTempFileName();
						using (FileStream Compress = System.IO.File.Open(Info.FullName,FileMode.Open,FileAccess.Read,FileShare.Read)) {
							using (FileStream Target = System.IO.File.Create(TemporaryFileName)) {
								// leaveOpen is true and the GZipStream is disposed before Target,
								// so the gzip trailer is written into the file before it closes.
								using (GZipStream Stream = new GZipStream(Target,CompressionMode.Compress,true)) {
									Byte[] Buffer = new Byte[BufferSize];
									Int32 Value;
									do {
										Value = Compress.Read(Buffer,0,Buffer.Length);
										if (Value > 0)
											Stream.Write(Buffer,0,Value);
									} while (Value > 0);
								}
							}
						}


						using (FileStream Source = System.IO.File.Open(TemporaryFileName,FileMode.Open,FileAccess.Read,FileShare.Read)) {
							Byte[] Buffer = new Byte[BufferSize];
							int Read = 0;

							// Grows by each chunk's size (0, then 65,536, then 131,072 for full
							// chunks), so every chunk lands right after the previous one on the
							// server.
							int StartPosition = 0;
							do {
								Read = Source.Read(Buffer,0,Buffer.Length);
								// A false from Write ends the loop with an exception, which the
								// catch below turns into Error = true.
								if (Read > 0 && !Write(File.Value,Buffer,StartPosition,Read))
									throw new Exception("UNEXPECTED FAILURE (0x0527279EF7E)");
								StartPosition += Read;
							} while (Read > 0);
						}
					}
					catch (Exception Ex) {
						Error = true;
						OnError(Ex);
					}
				}
				finally {
					// Runs even when BeginWrite gave no handle or the transfer threw. EndWrite is
					// called only for an opened handle, with Error as Terminate, so Result is true
					// only when a handle was opened and EndWrite returned true.
					Documents.Delete(TemporaryFileName);
					Result = File.HasValue && EndWrite(File.Value,Error);
					if (!Result)
						Errors.OnWarning(this,"Failed to upload document <" + UID + ">.");
				}
				Debug.WriteLine("UploadDocument: {" + UID + "} END");
			}
			finally {
                // Cleared on every exit, including the early size checks and the OnDocumentUpload
                // returns.
                Uploading = false;
			}
			return Result;
		}

        /// <summary>
        /// Asks the server whether a document with this UID exists for the local user; false on
        /// failure.
        /// </summary>
        public bool IsDocumentExist(string UID) {
            bool R = false;
            try {
                Response<Boolean> Response;
                Request request = new Request();
                request["User"] = General.LocalUser;
                request["UID"] = UID;
                if (GetResponse(request, IsDocumentExist, out Response))
                    R = (Boolean)Response;
            }
            catch (Exception Error) {
                OnError(Error);
            }
            return R;
        }

        /// <summary>
        /// Server lock check keyed by user, client and UID. It also yields false when the call
        /// fails, so a failed check does not block an upload.
        /// </summary>
        public bool IsDocumentLocked(string UID) {
			bool R = false;
			try {
                Response<Boolean> Response;
				Request request = new Request();
				request["User"] = General.LocalUser;
				request["Client"] = General.ClientUID;
				request["UID"] = UID;
				if (GetResponse(request,IsDocumentLocked,out Response))
					R = (Boolean)Response;
			}
			catch (Exception Error) {
				OnError(Error);
			}
			return R;
		}

		bool IDocumentsService.IsDocumentUploaded(String UID) {
			return this.IsDocumentUploaded(UID);
		}

		/// <summary>
		/// An empty UID returns false without contacting the server.
		/// </summary>
		private bool IsDocumentUploaded(String UID) {
			bool R = false;

			if (!String.IsNullOrEmpty(UID)) {
				try {

                    Response<Boolean> Response;
					Request request = new Request();
					request["User"] = General.LocalUser;
					request["Client"] = General.ClientUID;
					request["UID"] = UID;
					if (GetResponse(request,IsDocumentUploaded,out Response))
						R = (Boolean)Response;
				}
				catch (Exception Error) {
					OnError(Error);
				}
			}
			return R;
		}

		/// <summary>
		/// This adapter and those below unpack a Request by the keys their callers set and call the
		/// matching service method. Each returns null when AssertIsServiceAvailable fails, and the
		/// casts need those keys present with exactly those types.
		/// </summary>
		private Response<String> BeginWrite(Request e) {
			DocumentsService Service;
			if (!AssertIsServiceAvailable(out Service))
				return null;
			return new Response<String>(Service.BeginWrite((String)e["Client"],(String)e["User"],(String)e["Session"],(String)e["UID"]));
		}

		private Response<Boolean> EndWrite(Request e) {
			DocumentsService Service;
			if (!AssertIsServiceAvailable(out Service))
				return null;
			return new Response<Boolean>(Service.EndWrite((String)e["File"],(Boolean)e["Terminate"]));
		}

		private Response<Boolean> Write(Request e) {
			DocumentsService Service;
			if (!AssertIsServiceAvailable(out Service))
				return null;
			return new Response<Boolean>(Service.Write((String)e["File"],(Byte[])e["Data"],(Int32)e["Offset"],(Int32)e["Count"]));
		}

		private Response<String> BeginRead(Request e) {
			DocumentsService Service;
			if (!AssertIsServiceAvailable(out Service))
				return null;
			return new Response<String>(Service.BeginRead((String)e["Client"],(String)e["User"],(String)e["Session"],(String)e["UID"]));
		}
		
		private Response<Boolean> EndRead(Request e) {
			DocumentsService Service;
			if (!AssertIsServiceAvailable(out Service))
				return null;
			return new Response<Boolean>(Service.EndRead((String)e["File"],(Boolean)e["Terminate"]));
		}

		private Response<Byte[]> Read(Request e) {
			DocumentsService Service;
			if (!AssertIsServiceAvailable(out Service))
				return null;
			return new Response<Byte[]>(Service.Read((String)e["File"],(Int32)e["Offset"],(Int32)e["Count"]));
		}


		private Response<Boolean> IsDocumentExist(Request e) {
			DocumentsService Service;
			if (!AssertIsServiceAvailable(out Service))
				return null;
			return new Response<Boolean>(Service.IsDocumentExist((String)e["User"], (String)e["UID"]));
		}

		private Response<Boolean> IsDocumentUploaded(Request e) {
			DocumentsService Service;
			if (!AssertIsServiceAvailable(out Service))
				return null;
			return new Response<Boolean>(Service.IsDocumentUploaded((String)e["Client"],(String)e["User"],(String)e["UID"]));
		}
        private Response<Boolean> IsDocumentLocked(Request e) {
			DocumentsService Service;
			if (!AssertIsServiceAvailable(out Service))
				return null;
			return new Response<Boolean>(Service.IsDocumentLocked((String)e["Client"],(String)e["User"],(String)e["UID"]));
		}
		private Response<Boolean> PublishDocument(Request e) {
			DocumentsService Service;
			if (!AssertIsServiceAvailable(out Service))
				return null;
			return new Response<Boolean>(Service.PublishDocument((String)e["Client"],(String)e["User"],(String)e["UID"],(Boolean)e["Publish"]));
		}
		private Response<Boolean> IsRootUIDInUse(Request e) {
			DocumentsService Service;
			if (!AssertIsServiceAvailable(out Service))
				return null;
			return new Response<Boolean>(Service.IsRootUIDInUse((String)e["RootUID"]));
		}

		private Response<Boolean> Delete(Request e) {
			DocumentsService Service;
			if (!AssertIsServiceAvailable(out Service))
				return null;
			return new Response<Boolean>(Service.Delete((String)e["Client"],(String)e["User"],(String)e["Session"],(String)e["UID"], (String)e["CommandKey"]));
		}

		/// <summary>
		/// Returns the server synch id for the document row. A stored id is reused unless an update
		/// is forced; the result is 0 when the row is missing, fails validation or cannot be sent.
		/// </summary>
		public Int64 UpdateDocument(String UID,Boolean Force,String CommandKey) {
			long ID = Documents.GetDocumentID(UID);
			if (ID <= 0)
				return 0;
			if (!DataHelper.Validate("IMP_Documents",ID,true))
				return 0;

			// A document absent on the server has its local synch info reset to 0 and is always
			// sent.
			Boolean IsExist = this.IsDocumentExist(UID);
			if (!IsExist) {
				DataHelper.SetSynchInfo("documents",ID,0,false);
				Force = true;
			}

			// A forced update survives only if the document is absent on the server or
			// DataHelper.CanForceUpdate allows it; otherwise the stored synch id is tried first.
			Force = (Force && (!IsExist || DataHelper.CanForceUpdate("documents",ID)));
			Int64 Result;
			if (!Force) {
				Result = DataHelper.GetSynchInfo("documents",ID,null,false);
				// A positive stored id, for example 57, is written back and returned without
				// contacting the server.
				if (Result > 0) {
					DataHelper.SetSynchInfo("documents",ID,Result,false);
					return Result;
				}
			}
			String Row = GetDocumentRow(ID,CommandKey);
			if (String.IsNullOrEmpty(Row))
				return 0;

			// Sends the XML row and stores the returned id. While EnableUpdateDocument is true, an
			// id of 0 or less ends here with 0 and nothing is stored.
			Int64 SynchId = UpdateDocument(UID,Row);
			if (Documents.EnableUpdateDocument && SynchId <= 0)
				return 0;

			DataHelper.SetSynchInfo("documents",ID,SynchId,false);
			return SynchId;
		}

		private Response<Int64> UpdateDocument(Request e) {
			DocumentsService Service;
			if (!AssertIsServiceAvailable(out Service))
				return null;
			return new Response<Int64>(Service.UpdateDocument((String)e["Client"],(String)e["User"],(String)e["Session"],(String)e["Row"]));
		}

		/// <summary>
		/// Raises SoapRequest with the row, then sends it with client, user and session. Returns 0
		/// when EnableUpdateDocument is false, the call throws or no response comes back.
		/// </summary>
		private Int64 UpdateDocument(String UID,String Row) {
			Int64 R = 0;
			if (String.IsNullOrEmpty(UID))
				throw new ArgumentNullException("UID");
			if (String.IsNullOrEmpty(Row))
				throw new ArgumentNullException("Row");
			try {
				Response<Int64> Response = null;
				Request request = new Request();
				request["UID"] = UID;
				request["Client"] = General.ClientUID;
				request["User"] = General.LocalUser;
				request["Session"] = this.Session;
				request["Row"] = Row;
				if (EnableUpdateDocument) {
					OnSoapRequest(new SoapRequestEventArgs(Row));
					if (this.GetResponse(request,UpdateDocument,out Response))
						R = (Int64)Response;
				}
			}
			catch (Exception Error) {
				OnError(Error);
			}
			return R;
		}

		/// <summary>
		/// Shifts a time by subtracting General.TimeZone hours; with a zone of 2, 10:00 becomes
		/// 08:00. Null, or a year of 1900 or earlier, yields null.
		/// </summary>
		private DateTime? ConvertToUtc(DateTime? value) {
			if (!value.HasValue)
				return null;
			if (value.Value.Year <= 1900)
				return null;
			return value.Value.AddHours(-Talnenor.Server.API.General.TimeZone);
		}

		/// <summary>
		/// Takes up to 20 candidate rows and uploads each whose file still exists. A failed upload
		/// leaves the row as UploadDocument's finally block set it, pending with its path, and
		/// moves on. After a success, or when the file is gone, UploadFileLocation is cleared so
		/// the row drops out of GetUploadPending.
		/// </summary>
		public void ExecutePendingUploads() {
			Dictionary<String,String> pending = GetUploadPending(20);
			if (pending == null || pending.Count <= 0)
				return;
			foreach (KeyValuePair<String,String> entry in pending) {
				try {
                    // Stops the batch as soon as the application reports it is exiting.
                    if (General.IsExited)
                        return;

					String UID = entry.Key;
					String FullPath = entry.Value;
					Boolean Exists;
					try {
						// An exception from File.Exists counts as a missing file.
						Exists = File.Exists(FullPath);
					}
					catch (Exception) {
						Exists = false;
					}
					if (Exists) {
						if (!((IDocumentsService)this).UploadDocument(UID,FullPath,false,null,false))
							continue;
					}
                    using (DbCommand Command = SqlHelper.CreateCommand(@"UPDATE Documents SET UploadFileLocation = '' WHERE [uid] = '" + EscapeSql(UID) + "'")) {

                        SqlHelper.ExecuteNonQuery(Command);

                    }

				}
				catch (Exception Error) {
					Errors.OnError(this,Error);
				}
			}
		}


		/// <summary>
		/// The local row must already be marked deleted, otherwise the method returns false and
		/// nothing is removed. A row never synched (synch id 0 or less) skips the server call;
		/// otherwise the server delete must return true before the local row is removed.
		/// </summary>
		bool IDocumentsService.DeleteDocument(String UID,String CommandKey) {
			if (String.IsNullOrEmpty(UID))
				throw new ArgumentNullException("UID");
			Boolean R = false;

			try {
				Debug.WriteLine("DeleteDocument(<" + UID + ">)",GetType().Name);

				Int64 ID = SqlHelper.ExecuteScalar<Int64>(@"SELECT [id] FROM [documents] WHERE ([uid] = '" + EscapeSql(UID) + "') LIMIT 1",true);
				if (!DataHelper.IsDeleted("documents",ID))
					return false;

				Int64 SynchId = DataHelper.GetSynchInfo("documents",ID,null,true);

				// Listeners are notified before the server delete, so they are told even when that
				// call then fails.
				Services.OnDocumentDeleted(UID);
				R = (SynchId <= 0 || DeleteDocument(UID,CommandKey));
				if (!R)
					return false;
				String sql = "DELETE FROM documents WHERE ID = " + ID;

                using (DbCommand Command = SqlHelper.CreateCommand(sql))
                {
                    SqlHelper.ExecuteNonQuery(Command);
				    Debug.WriteLine(sql);

                }

			}
			catch (Exception Error) {
				R = false;
				OnError(Error);
			}
			return R;
		}

		private Boolean DeleteDocument(String UID,String CommandKey) {
			Boolean Result = false;
			try {
                Response<Boolean> Response;
				Request request = new Request();
				request["Client"] = General.ClientUID;
				request["Session"] = Session;
				request["User"] = General.LocalUser;
				request["UID"] = UID;
				request["CommandKey"] = CommandKey;
				if (GetResponse(request,Delete,out Response))
					Result = (Boolean)Response;
			}
			catch (Exception Error) {
				OnError(Error);
			}
			return Result;
		}

		/// <summary>
		/// Trims the value, treating null as empty, and appends it as the text of a new child
		/// element; nothing is added when the node has no owner document.
		/// </summary>
		private static void AddTextNode(XmlNode Node,String Name,String Value) {
			Value = (Value ?? "").Trim();
            if (Node.OwnerDocument == null) return;
            Node.AppendChild(Node.OwnerDocument.CreateElement("", Name, "")).InnerText = Value;
		}


		/// <summary>
		/// Reports the message and returns default(T), so GetDocumentRow can warn and return null
		/// in one statement.
		/// </summary>
		private static T OnWarning<T>(String message) {
			Errors.OnWarning(typeof(Documents),message);
			return default(T);
		}

		string IDocumentsService.GetDocumentUrl(string UID) {
			return this.GetDocumentUrl(UID);
		}

		/// <summary>
		/// Builds a link from the local row: a positive synch id on a row not marked deleted
		/// selects the flink form, otherwise the uid form is used.
		/// </summary>
		private String GetDocumentUrl(String UID) {
			if (String.IsNullOrEmpty(UID))
				throw new ArgumentNullException("UID");
			String R;
			String PortalUrl = Services.PortalUrl;

			long ID = SqlHelper.ExecuteScalar<Int64>(
				@"SELECT [synchid] FROM [documents] WHERE NOT [synchid] IS NULL AND [synchid] > 0 AND " +
				@"([deleted] IS NULL OR [deleted] = 0) AND [uid] = '" + EscapeSql(UID) + "' LIMIT 1", true);

			if (ID > 0) {
                string localPath = SqlHelper.ExecuteScalar<string>(
                    @"SELECT [LocalNetworkLocation] FROM [documents] WHERE  id = " + ID + @" LIMIT 1", true);
                
                // With synch id 42 and no LocalNetworkLocation, the result is PortalUrl followed
                // by "redirect.aspx?flink=42"; a stored local path is returned as is instead.
                R = string.IsNullOrEmpty(localPath) ? PortalUrl + "redirect.aspx?flink=" + ID : localPath;
			}
			else {
				// For a row with no positive synch id, or one marked deleted, the portal link is
				// keyed by UID.
				R = PortalUrl + "redirect.aspx?uid=" + UID;
			}
			return R;
		}


		/// <summary>
		/// Looks up the local row id by UID; an empty UID, no row or a non-positive id all give 0.
		/// </summary>
		private static Int64 GetDocumentID(String UID) {
			if (String.IsNullOrEmpty(UID))
				return 0;
			Int64 R = SqlHelper.ChangeType<Int64>(pData.SQlReadField(TABLE_NAME,"id",String.Format("[uid]='{0}'",EscapeSql(UID))));
			return R > 0 ? R : 0;
		}

		private Dictionary<String,String> GetUploadPending(Int32? Count) {
			// Keys compare case-insensitively in the current culture, so rows whose UIDs differ
			// only in case keep the first one read.
			Dictionary<String,String> files = new Dictionary<string,string>(StringComparer.CurrentCultureIgnoreCase);
			using (DbCommand Command = SqlHelper.CreateCommand(
                    @"SELECT [uid], [UploadFileLocation] AS [location] FROM [Documents] " + 
                    @"WHERE (NOT ([UploadFileLocation] IS NULL OR [UploadFileLocation] = '')) " +
                    @"AND ([deleted] = 0) AND ([size] > 0) " +
                    @"AND ([synchid] > 0) AND ([uploaded] = 0) AND ([pending] = 1) " +
                    @"AND NOT ([hash] IS NULL OR [hash] = '')"
                ))
            using (DbDataReader rs = SqlHelper.ExecuteReader(Command)) {
				if (rs != null) {
					Int32? uidOrdinal = null,locationOrdinal = null;
					// n counts rows read, skipped ones included, so Count caps rows examined, not
					// entries returned. With Count 20 and 5 invalid rows among the first 20, at
					// most 15 entries come back; a null Count reads every row.
					for (Int32 n = 0;(!Count.HasValue || n++ < Count.Value) && rs.Read();) {
						// Column ordinals are resolved on first use and reused for later rows.
						if (!uidOrdinal.HasValue)
							uidOrdinal = rs.GetOrdinal("uid");
						if (rs.IsDBNull(uidOrdinal.Value))
							continue;
						String uid = rs.GetString(uidOrdinal.Value);
						if (!Validations.IsUID(uid))
							continue;
						if (files.ContainsKey(uid))
							continue;
						if (!locationOrdinal.HasValue)
							locationOrdinal = rs.GetOrdinal("location");
						if (rs.IsDBNull(locationOrdinal.Value))
							continue;
						String location = rs.GetString(locationOrdinal.Value);
						if (String.IsNullOrEmpty(location))
							continue;
						files.Add(uid,location);
					}
					SqlHelper.Close(rs);
				}
			}
			return files;
		}
		/// <summary>
		/// Builds the XML row that UpdateDocument sends for local row ID, or returns null after a
		/// warning when required data is invalid.
		/// </summary>
		private String GetDocumentRow(Int64 ID,String CommandKey) {
			String Row = null;


			if (ID <= 0)
				throw new ArgumentOutOfRangeException("ID");

			Int64 ParentID = 0,CreatorID = 0,SynchId = 0,DocumentSynchId = 0;
			Int64 Object = 0,Priority = 0,Size = 0,ShadowOf = 0,SendingID = 0;
			String UID = null,Hash = null,Hash2 = null,Tags = null,Extension, Name, Location = null,ParentUID = null,WorkspaceUID = null,GroupKey = null,LocalNetworkLocation = null;
            Boolean Confidential = false,IsSubversion=false;
			String CloneUID = null, PiidUUID = null, SpUrl = null,WhatsChanged = null;
			DateTime CreateDate = DateTime.MinValue, ModifyDate = DateTime.MinValue;

			Int64 UserID = General.LocalUserID;
			if (UserID <= 0)
				throw new NullReferenceException("undefined user");

			// The indexes read below follow this column order exactly, so adding or moving a
			// column needs the same change in both places. Fewer than 25 values is treated as a
			// data error.
			List<Object> fields = pData.SQlReadFields(TABLE_NAME,"[shadowof],[uid],[hash],[crdate],[extension],[priority],[name],[objectid],[creator],[parentid],[size],[groupkey],[rootuid],[following],[synchid],[localnetworklocation],[url],[confidential],[piiduuid],[cloneuid],[spurl],[whatschanged],[modifydate],[hash2],[subversion]","[id]=" + ID);
			if (fields == null || fields.Count < 25)
				throw new DataException("failed to read data row #" + ID + " from database");

            

			ShadowOf = Convert.ToInt64(fields[0]);
			UID = Convert.ToString(fields[1])??"";
			Hash = Convert.ToString(fields[2])??"";
			DateTime.TryParse(Convert.ToString(fields[3]),out CreateDate);
			Extension = Convert.ToString(fields[4])??"";
			Priority = Convert.ToInt64(fields[5]);
			Name = Convert.ToString(fields[6])??"";
			Object = Convert.ToInt64(fields[7]);
			CreatorID = Convert.ToInt64(fields[8]);
			ParentID = Convert.ToInt64(fields[9]);
			Size = Convert.ToInt64(fields[10]);
			GroupKey = Convert.ToString(fields[11])??"";
			WorkspaceUID = Convert.ToString(fields[12])??"";
			// The [following] column, index 13, is kept in Tags and later read as the follower
			// set.
			Tags = Convert.ToString(fields[13])??"";
			DocumentSynchId = Convert.ToInt64(fields[14]);
			LocalNetworkLocation = Convert.ToString(fields[15])??"";
			// The [url] column is kept in Location and written as the Location element.
			Location = Convert.ToString(fields[16])??"";
			Confidential = Convert.ToBoolean(fields[17]);
			PiidUUID = Convert.ToString(fields[18])??"";
			CloneUID = Convert.ToString(fields[19])??"";
			SpUrl = Convert.ToString(fields[20])??"";
			WhatsChanged = Convert.ToString(fields[21])??"";
			DateTime.TryParse(Convert.ToString(fields[22]),out ModifyDate);
            Hash2 = Convert.ToString(fields[23])??"";
            IsSubversion = Convert.ToBoolean(fields[24]);


			if (String.IsNullOrEmpty(UID))
				return OnWarning<String>("invalid [uid] at document #" + ID);
			if (String.IsNullOrEmpty(Name))
				return OnWarning<String>("invalid [name] at document #" + ID);
			if (String.IsNullOrEmpty(WorkspaceUID))
				return OnWarning<String>("invalid [rootuid] at document #" + ID);

			// A missing creator falls back to the local user.
			if (CreatorID <= 0)
				CreatorID = UserID;
			if (Size <= 0)
				return OnWarning<String>("invalid [size] at document #" + ID);
			if (Object <= 0)
				return OnWarning<String>("invalid [objectid] at document #" + ID);
			// A missing synch id falls back to the local row id, which becomes the Document ID
			// attribute.
			if (DocumentSynchId <= 0)
				DocumentSynchId = ID;
			// Replaces the parent with the id GetThreadID returns when that is positive.
			if (ParentID > 0) {
				Int64 duplicate = Talnenor.Server.Client.Helpers.DataHelper.GetThreadID(ParentID,true);
				if (duplicate > 0)
					ParentID = duplicate;
			}
			
			if (ParentID > 0) {
				if (ParentID <= 0)
					return OnWarning<String>("invalid [parentid] at document #" + ID);
				// The parent must resolve to a content item giving its UID, synch id and sender. A
				// parent with no synch id is pushed to the server through ConversationsService
				// first, so the document can reference it.
				if (!Talnenor.Server.Client.Helpers.DataHelper.GetContentItem(ParentID,out ParentUID,out SynchId,out SendingID))
					return OnWarning<String>("invalid [parentid] at document #" + ID);
				if (SynchId <= 0) {
					SynchId = ConversationsService.Instance.UpdateContentItem(ParentID,false,false,false,true,CommandKey);
					if (Documents.EnableUpdateDocument && SynchId <= 0)
						return OnWarning<String>("cannot update content item #" + ParentID);
				}
				if (!Documents.EnableUpdateDocument && SynchId <= 0)
					SynchId = ParentID;
			}


			// Only CreateDate is shifted; an invalid or pre-2000 date becomes the current UTC
			// time, while ModifyDate is written as read.
			CreateDate = (ConvertToUtc(CreateDate) ?? DateTime.UtcNow);
			if (CreateDate.Year < 2000)
				CreateDate = DateTime.UtcNow;

			if (Priority < 0)
				Priority = 0;
			// Both hashes are trimmed and cut to 256 characters, and Hash2 is sent empty whenever
			// Hash is empty.
			if (String.IsNullOrEmpty(Hash)) {
				Hash = "";
                Hash2 = "";
			}
			else {
				Hash = Hash.Trim();
                Hash2 = Hash2 != null ? Hash2.Trim() : "";
				if (Hash.Length > 256)
					Hash = Hash.Substring(0,256);
                if (Hash2.Length > 256)
                    Hash2 = Hash2.Substring(0, 256);
            }
			
			
			// Follow is true when the local user id is in the set cast from the [following] value.
			OptionsSet<Int64> followers = (OptionsSet<Int64>)Tags;
			Boolean follow = followers.Contains(UserID);



			XmlDocument document = new XmlDocument();
            XmlNode Document = document.AppendChild(document.CreateElement("", "Document", ""));
            if (Document.Attributes == null) return null;

            Document.Attributes.Append(document.CreateAttribute("", "ID", "")).Value = DocumentSynchId.ToString();
			Document.Attributes.Append(document.CreateAttribute("", "CreateDate", "")).Value = CreateDate.ToString("yyyy-MM-dd HH:mm:ss");
			Document.Attributes.Append(document.CreateAttribute("", "ModifyDate", "")).Value = ModifyDate.ToString("yyyy-MM-dd HH:mm:ss");
			
			Document.Attributes.Append(document.CreateAttribute("", "RootUID", "")).Value = WorkspaceUID;
			Document.Attributes.Append(document.CreateAttribute("", "UID", "")).Value = UID;
			Document.Attributes.Append(document.CreateAttribute("", "PUID", "")).Value = PiidUUID;
			Document.Attributes.Append(document.CreateAttribute("", "CloneUID", "")).Value = CloneUID;
			Document.Attributes.Append(document.CreateAttribute("", "Hash", "")).Value = (Hash ?? "");
            Document.Attributes.Append(document.CreateAttribute("", "Hash2", "")).Value = (Hash2 ?? "");
			Document.Attributes.Append(document.CreateAttribute("", "CommandKey", "")).Value = (CommandKey ?? "");
			Document.Attributes.Append(document.CreateAttribute("", "Priority", "")).Value = Priority.ToString();
			Document.Attributes.Append(document.CreateAttribute("", "Object", "")).Value = Object.ToString();
			Document.Attributes.Append(document.CreateAttribute("", "GroupKey", "")).Value = GroupKey;
			Document.Attributes.Append(document.CreateAttribute("", "Size", "")).Value = Size.ToString();
			Document.Attributes.Append(document.CreateAttribute("", "Follow", "")).Value = (follow ? "true" : "false");
			Document.Attributes.Append(document.CreateAttribute("", "IsSubversion", "")).Value = (IsSubversion ? "true" : "false");


			// A sender is loaded only when the parent lookup gave a positive SendingID, but the
			// creator must always load.
			if (SendingID > 0 && !DataHelper.LoadUser(Document,"Sender",SendingID))
				return OnWarning<String>("invalid [sender] at document #" + ID);
			if (!DataHelper.LoadUser(Document,"Creator",CreatorID))
				return OnWarning<String>("invalid [creator] at document #" + ID);

			// The Parent element is always present; its ID and UID attributes are set only when
			// the parent has a positive synch id.
			XmlNode Parent = Document.AppendChild(document.CreateElement("", "Parent", ""));
			if (SynchId > 0 && Parent.Attributes != null) {
				Parent.Attributes.Append(document.CreateAttribute("", "ID", "")).Value = SynchId.ToString();
				Parent.Attributes.Append(document.CreateAttribute("", "UID", "")).Value = ParentUID;
			}
            if (Document.Attributes == null) return null;
            if (Confidential) {
                
                Document.Attributes.Append(document.CreateAttribute("", "IsConfidential", "")).Value = "true";
            }
            else Document.Attributes.Append(document.CreateAttribute("", "IsConfidential", "")).Value = "false";

			// The tags result is not checked, whereas a failure to load the workspace aborts the
			// row.
			DataHelper.LoadTags(Document,"documents",ID,CommandKey,"Tags",null,ShadowOf);
			if (!DataHelper.LoadWorkspace(Document,"ShadowOf",ShadowOf,WorkspaceUID,CommandKey,null))
				return OnWarning<String>("cannot load tag #" + ShadowOf);

			AddTextNode(Document,"Name",Name);
			AddTextNode(Document,"Extension",Extension);
			AddTextNode(Document,"Location",Location);
			AddTextNode(Document,"LocalNetworkLocation",LocalNetworkLocation);
            AddTextNode(Document, "SPUrl", SpUrl);
            AddTextNode(Document, "WhatsChanged", WhatsChanged);

			// The row is the serialized Document element with its attributes, user, parent, tag
			// and workspace children and trailing text elements.
			Row = document.OuterXml;
            Document = null;
            document = null;
			return Row;
		}

		/// <summary>
		/// Sets the publish state of a document on the server; false on failure.
		/// </summary>
		public bool PublishDocument(String UID, Boolean Publish) {
			Boolean R = false;
			try {
                Response<Boolean> Response;
				Request request = new Request();
				request["User"] = General.LocalUser;
				request["Client"] = General.ClientUID;
				request["UID"] = UID;
				request["Publish"] = Publish;
				if (GetResponse(request,PublishDocument,out Response))
					R = (Boolean)Response;
			}
			catch (Exception Error) {
				OnError(Error);
			}
			return R;
		}

		bool IDocumentsService.IsRootUIDInUse(String RootUID) {
			bool? R = IsRootUIDInUse(RootUID);
			return R.HasValue ? R.Value : false;
		}

		/// <summary>
		/// Returns null when the call throws or GetResponse fails, and the interface wrapper above
		/// maps null to false.
		/// </summary>
		private bool? IsRootUIDInUse(String RootUID) {
			Response<Boolean> Response;

			try {
				Request request = new Request();
				request["RootUID"] = RootUID;
				if (GetResponse(request,IsRootUIDInUse,out Response))
					return Response.Value;
			}
			catch (Exception Error) {
				Debug.WriteLine(Error.Message,Error.GetType().FullName);
			}
			return null;
		}

        #endregion
    }
}
