using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace veltatra.Office.Outlook
{
	/// <summary>
	/// This class provides a managed code wrapper for the Outlook.Inspectors COM sink. You can add objects
	/// to this class to be notified when events happen in Outlook inspectors.
	/// </summary>
	[ComVisible(false)]
	public class OLInspectorsAdviseSink : List<OLInspector>
	{
		private bool isBound;
		private OLInspectors inspectors;
		/// <summary>
		/// Creates an empty advise sink that is not yet bound to an Outlook Inspectors object.
		/// </summary>
		internal OLInspectorsAdviseSink()
		{
			isBound = false;
		}
		/// <summary>
		/// [english] Occurs when inspector activated
		/// [german] Tritt ein wenn ein Inspector aktiviert wird
		/// </summary>
		/// <param name="Inspector">inspector/Eigenschaften</param>
		public event OLInspectorsEx_10_Notify1 E_Inspector_Activate;

		/// <summary>
		/// [english] when inspector is deactivated
		/// [german] Tritt ein wenn ein Inspector deaktiviert wird
		/// </summary>
		/// <param name="Inspector">inspector/Eigenschaften</param>
		public event OLInspectorsEx_10_Notify1 E_Inspector_Deactivate;

		/// <summary>
		/// [english] before close
		/// [german] bevor der Inspector geschlossen wird
		/// </summary>
		/// <param name="Inspector">inspector/Eigenschaften</param>
		public event OLInspectorsEx_10_Notify1 E_Inspector_Close;

		/// <summary>
		/// [english] occurs before the inspector window is maximized
		/// [german] bevor das Inspector Fenster maximiert wird
		/// </summary>
		/// <param name="Window">window/Fenster</param>
		/// <param name="Cancel">cancel/abbruch</param>
		public event OLInspectorsEx_10_Notify2 E_Inspector_BeforeMaximize;

		/// <summary>
		/// [english] occurs before the inspector window is minimized
		/// [german] bevor das Inspector Fenster minimiert wird
		/// </summary>
		/// <param name="Window">window/Fenster</param>
		/// <param name="Cancel">cancel/abbruch</param>
		public event OLInspectorsEx_10_Notify2 E_Inspector_BeforeMinimize;

		/// <summary>
		/// [english] occurs before the inspector window is moved
		/// [german] bevor das Inspector Fenster bewegt wird
		/// </summary>
		/// <param name="Window">window/Fenster</param>
		/// <param name="Cancel">cancel/abbruch</param>
		public event OLInspectorsEx_10_Notify2 E_Inspector_BeforeMove;

		/// <summary>
		/// [english] occurs before the inspector window is resized
		/// [german] bevor das Inspector Fenster in der größe Verändert wird
		/// </summary>
		/// <param name="Window">window/Fenster</param>
		/// <param name="Cancel">cancel/abbruch</param>
		public event OLInspectorsEx_10_Notify2 E_Inspector_BeforeSize;

		/// <summary>
		/// [english] occurs when a new inspector arrives
		/// [german] nachdem ein neues Inspector Objekt "öffnet"
		/// </summary>
		/// <param name="Inspector">the newly-created inspector</param>
		public event OLInspectorsAdviseSink_NewInspector E_Inspectors_NewInspector;
		/// <summary>
		/// <para>[english] gets the bound Inspectors object
		/// </para>
		/// <para>[german] gibt das gebundene Inspectors Objekt zurück
		/// </para>
		/// </summary>
		public OLInspectors Inspectors
		{
			get
			{
				return inspectors;
			}
		}

		private void SetInspectors(OLInspectors oLInspectors)
		{
			inspectors = oLInspectors;
		}

		/// <summary>
		/// Bind this advise sink wrapper to an Outlook Inspectors object.
		/// </summary>
		/// <param name="oLInspectors">The object to bind to.</param>
		public void BindToObject(OLInspectors oLInspectors)
		{
			// A null object is ignored, and a second bind while bound is ignored too, so the first
			// Inspectors object stays.
			if (oLInspectors != null)
			{
				if (!isBound)
				{
					SetInspectors(oLInspectors);
					SetEventsBound(true);
				}
			}
		}

		/// <summary>
		/// Release enumerated COM objects referenced in this class.
		/// </summary>
		public void Release()
		{
			// Detaching from NewInspector first stops new inspectors being added while the list is
			// walked and cleared.
			SetEventsBound(false);
			foreach (OLInspector oLInspector in this)
			{
				// Each inspector is unsubscribed before its release so its events do not call back
				// into this sink.
				this.BindInspectorEvents(oLInspector, false);
				oLInspector.Release();
			}
			// The list ends empty; the sink can be bound again afterwards because isBound is now
			// false.
			this.Clear();
		}

		private void SetEventsBound(bool bind)
		{
			// Without a bound Inspectors object neither subscribing nor unsubscribing is possible,
			// and isBound stays unchanged.
			if (Inspectors == null)
			{
				return;
			}
			// The isBound checks keep the NewInspector handler attached at most once and make
			// repeated calls with the same value do nothing.
			if (bind && !isBound)
			{
				Inspectors.Events.E_NewInspector += new InspectorsEvents_NewInspector(OnNewInspector);
				isBound = true;
			}
			if (!bind && isBound)
			{
				// Removal uses a new delegate of the same method and target, which matches the one
				// added.
				Inspectors.Events.E_NewInspector -= new InspectorsEvents_NewInspector(OnNewInspector);
				isBound = false;
			}
		}

		/// <summary>
		/// One flag selects attaching or detaching all seven inspector events, so both lists must
		/// stay in step.
		/// </summary>
		private void BindInspectorEvents(OLInspector inspector, bool bind)
		{
			if (inspector == null)
			{
				return;
			}
			if (bind)
			{
				inspector.Events.E_Inspector_Activate += new InspectorEvents_10_Notify1(this.OnActivate);
				inspector.Events.E_Inspector_Deactivate += new InspectorEvents_10_Notify1(this.OnDeactivate);
				inspector.Events.E_Inspector_Close += new InspectorEvents_10_Notify1(this.OnClose);
				inspector.Events.E_Inspector_BeforeMaximize += new InspectorEvents_10_Notify2(this.OnBeforeMaximize);
				inspector.Events.E_Inspector_BeforeMinimize += new InspectorEvents_10_Notify2(this.OnBeforeMinimize);
				inspector.Events.E_Inspector_BeforeMove += new InspectorEvents_10_Notify2(this.OnBeforeMove);
				inspector.Events.E_Inspector_BeforeSize += new InspectorEvents_10_Notify2(this.OnBeforeSize);
				return;
			}
			inspector.Events.E_Inspector_Activate -= new InspectorEvents_10_Notify1(this.OnActivate);
			inspector.Events.E_Inspector_Deactivate -= new InspectorEvents_10_Notify1(this.OnDeactivate);
			inspector.Events.E_Inspector_Close -= new InspectorEvents_10_Notify1(this.OnClose);
			inspector.Events.E_Inspector_BeforeMaximize -= new InspectorEvents_10_Notify2(this.OnBeforeMaximize);
			inspector.Events.E_Inspector_BeforeMinimize -= new InspectorEvents_10_Notify2(this.OnBeforeMinimize);
			inspector.Events.E_Inspector_BeforeMove -= new InspectorEvents_10_Notify2(this.OnBeforeMove);
			inspector.Events.E_Inspector_BeforeSize -= new InspectorEvents_10_Notify2(this.OnBeforeSize);
		}

		private OLInspector AddInspector(object obj)
		{
			OLInspector inspector = new OLInspector();
			// The new inspector may arrive either as a raw COM pointer or as a managed object, and
			// each needs its own bind call.
			if (obj is IntPtr)
			{
				inspector.BindToPtr((IntPtr)obj);
			}
			else
			{
				inspector.BindToObject(obj);
			}
			// Events are attached before the inspector is added, and the window is bound only
			// after it is in the list.
			this.BindInspectorEvents(inspector, true);
			this.Add(inspector);
			inspector.Window.BindToObject(inspector);
			return inspector;
		}

		internal OLInspector FindInspector(IntPtr handle)
		{
			if (IntPtr.Zero != handle)
			{
				foreach (OLInspector oLInspector in this)
				{
					// The first inspector whose handle matches wins; a zero pointer never matches
					// and returns null.
					if (handle == oLInspector.SinkHelper.Handle)
					{
						return oLInspector;
					}
				}
			}
			return null;
		}

		private void OnBeforeSize(InspectorEvents_10_SinkHelper inspectorEvents_10SinkHelper, ref bool cancel)
		{
			if (this.E_Inspector_BeforeSize != null)
			{
				// The cancel flag is passed by reference, so a subscriber can set it to stop the
				// resize.
				this.E_Inspector_BeforeSize(this, inspectorEvents_10SinkHelper, ref cancel);
			}
		}

		private void OnBeforeMove(InspectorEvents_10_SinkHelper inspectorEvents_10SinkHelper, ref bool cancel)
		{
			if (this.E_Inspector_BeforeMove != null)
			{
				this.E_Inspector_BeforeMove(this, inspectorEvents_10SinkHelper, ref cancel);
			}
		}

		private void OnBeforeMinimize(InspectorEvents_10_SinkHelper inspectorEvents_10SinkHelper, ref bool cancel)
		{
			if (this.E_Inspector_BeforeMinimize != null)
			{
				this.E_Inspector_BeforeMinimize(this, inspectorEvents_10SinkHelper, ref cancel);
			}
		}

		private void OnBeforeMaximize(InspectorEvents_10_SinkHelper inspectorEvents_10SinkHelper, ref bool cancel)
		{
			if (this.E_Inspector_BeforeMaximize != null)
			{
				this.E_Inspector_BeforeMaximize(this, inspectorEvents_10SinkHelper, ref cancel);
			}
		}

		private void OnClose(InspectorEvents_10_SinkHelper inspectorEvents_10SinkHelper)
		{
			// The close of the window's views runs before subscribers are told, so handlers see
			// the views already closed; the result is not used.
			inspectorEvents_10SinkHelper.Parent.Window.Views.Close();
			if (this.E_Inspector_Close != null)
			{
				this.E_Inspector_Close(this, inspectorEvents_10SinkHelper);
			}
			// Handlers are detached before removal and release so no further events reach this
			// sink for a closed inspector.
			this.BindInspectorEvents(inspectorEvents_10SinkHelper.Parent, false);
			this.Remove(inspectorEvents_10SinkHelper.Parent);
			inspectorEvents_10SinkHelper.Parent.Release();
			// After this the wrapper is disposed; subscribers to E_Inspector_Close must not keep
			// or use it later.
			inspectorEvents_10SinkHelper.Parent.Dispose();
		}

		private void OnDeactivate(InspectorEvents_10_SinkHelper inspectorEvents_10SinkHelper)
		{
			if (this.E_Inspector_Deactivate != null)
			{
				this.E_Inspector_Deactivate(this, inspectorEvents_10SinkHelper);
			}
		}

		private void OnActivate(InspectorEvents_10_SinkHelper inspectorEvents_10SinkHelper)
		{
			// Activation is forwarded only while the inspector still has a non-zero handle.
			if (this.E_Inspector_Activate != null && IntPtr.Zero != inspectorEvents_10SinkHelper.Parent.SinkHelper.Handle)
			{
				this.E_Inspector_Activate(this, inspectorEvents_10SinkHelper);
			}
		}

		private void OnNewInspector(InspectorsEvents_SinkHelper inspectorsEvents_SinkHelper, object obj)
		{
			// The inspector is wrapped, subscribed and added to the list even when nobody listens
			// to NewInspector.
			OLInspector inspector = this.AddInspector(obj);
			if (this.E_Inspectors_NewInspector != null && inspector != null)
			{
				this.E_Inspectors_NewInspector(this, inspector);
				if (!inspector.SinkHelper.IsWordMail)
				{
					// The layout refresh runs only when at least one NewInspector subscriber
					// exists, and never for WordMail inspectors.
					inspector.Window.Views.UpdateLayout(false);
				}
			}
		}
	}
}
