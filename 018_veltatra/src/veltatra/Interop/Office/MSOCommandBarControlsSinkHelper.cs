/*
 * Wraps a native command bar's control collection and keeps one managed wrapper per bound native
 * control in this list. Load walks the native collection and wraps each control that has no
 * wrapper yet, recursing into popups. Lookups by tag, parameter, id or index never create
 * wrappers: they go from a native pointer to its id and instance id and match those against the
 * existing wrappers. Add first tries such a lookup and creates a native control only when it finds
 * nothing. Release and Dispose tear the wrappers down before the native collection, and Dispose
 * also drops the parent references.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

namespace veltatra.Interop.Office
{
    /// <summary>
    /// The list itself holds the wrappers. A wrapper is added only after it binds to its native
    /// pointer, so every entry came from one of the private factory methods.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    
    public class MSOCommandBarControlsSinkHelper : List<ICommandBarControlEx>, IDisposable, IBind
    {
        public static int NUM_ITEMS = 0;
        /// <summary>
        /// Invariant culture and ignoring case, so the tag "FileOpen" matches a lookup for
        /// "fileopen".
        /// </summary>
        static readonly StringComparer comparer = StringComparer.InvariantCultureIgnoreCase;

        /// <summary>
        /// Byte offsets passed to CCOM.GetInt to read integers from a native control object: the
        /// control type, its id and its instance id.
        /// </summary>
        const int TypeOffset = 70;
        const int IdOffset = 49;
        const int InstanceIdOffset = 51;
        /// <summary>
        /// Argument {0} is the assembly name, {1} a path suffix and {2} an id, so the id comes
        /// before the suffix in the resource name.
        /// </summary>
        const string ResourceNameFormat = "face_{0}.dll#_WN_{2}{1}";

        /// <summary>
        /// Set only at the end of Dispose(bool); it makes Release and Dispose return at once
        /// afterwards.
        /// </summary>
        bool disposed = false;
        MSOCommandBarSinkHelper commandBar = null;
        
        MSOCommandBarPopUpSinkHelper popup = null;
        
        MSOCommandBarControls sinkHelper = null;
        
        public MSOCommandBarControlsSinkHelper(MSOCommandBarSinkHelper bar) { CommandBar = bar; SinkHelper = new MSOCommandBarControls(); }

        /// <summary>
        /// Children of a popup take the command bar from the popup's parent, so FindControl in
        /// GetObject still searches the top-level bar.
        /// </summary>
        public MSOCommandBarControlsSinkHelper(MSOCommandBarPopUpSinkHelper popup) { Popup = popup; CommandBar = popup.Parent.CommandBar; SinkHelper = new MSOCommandBarControls(); }

        public MSOCommandBarSinkHelper CommandBar {
            get { return commandBar; }
            private set { commandBar = value; }
        }
        
        public MSOCommandBarPopUpSinkHelper Popup {
            get { return popup; }
            private set { popup = value; }
        }
        
        public MSOCommandBarControls SinkHelper {
            get { return sinkHelper; }
            private set { sinkHelper = value; }
        }
        
        /// <summary>
        /// The indexer first scans wrappers by Tag or Parameter. If none matches, it asks the
        /// native collection for the item and maps it back through GetObject with release on. An
        /// item that has no wrapper therefore yields null, not a new wrapper.
        /// </summary>
        public ICommandBarControlEx this [string Index]  {
            get {
                IEnumerator<ICommandBarControlEx> enumerator = GetEnumerator();
                while(enumerator.MoveNext())
                {
                    // Null entries are skipped. The first wrapper whose Tag or Parameter compares
                    // equal wins.
                    if ( enumerator.Current != null )
                        if ( 0 == comparer.Compare(enumerator.Current.Control.Tag, Index)
                            || 0 == comparer.Compare(enumerator.Current.Control.Parameter, Index) )
                        {
                            return enumerator.Current;
                        }
                }
                return GetObject( SinkHelper.Item(Index), true);
            }
        }
        
        #region IBind Members

        public bool BindToObject(object Unk)
        {
            return SinkHelper.BindToObject(Unk);
        }

        public bool BindToPtr(IntPtr pUnk)
        {
            return SinkHelper.BindToPtr(pUnk);
        }

        /// <summary>
        /// Disposes each wrapper that implements IDisposable before releasing the native
        /// collection, then empties the list. The flag is not set here, so Dispose(bool) can still
        /// call this method.
        /// </summary>
        public void Release()
        {
            if (disposed)
            {
                return;
            }
            foreach (ICommandBarControlEx item in this)
            {
                IDisposable disposable = item as IDisposable;

                if ( disposable != null )
                    disposable.Dispose();
            }
            SinkHelper.Release();
            this.Clear();
        }

        #endregion
        
        /// <summary>
        /// Uses indices from Count down to 1 and never 0. A pointer that already maps to a wrapper
        /// is released here. For a new pointer the reference is handed to CreateObject instead.
        /// </summary>
        public void Load()
        {
            int count;int index;
            IntPtr pUnk;
            MSOCommandBarPopUpSinkHelper popupHelper;
            
            if ( (count = SinkHelper.Count) <= 0)
                return;
            for(index = count;index > 0;index--)
            {
                pUnk = SinkHelper.Item( index );
                if ( IntPtr.Zero == pUnk )
                    continue;
                if ( null == GetObject(pUnk, false) )
                {
                    // Only popups recurse. Their own Controls collection is loaded so nested menus
                    // get wrappers too.
                    popupHelper = this.CreateObject( pUnk ) as MSOCommandBarPopUpSinkHelper;
                    if ( null != popupHelper )
                        popupHelper.Controls.Load();
                }
                else
                {
                    CCOM.Release(pUnk);
                }
            }
        }


        #region Private Function

        
        /// <summary>
        /// Reads the control type stored at TypeOffset and picks a wrapper. The four popup kinds
        /// become popup wrappers. Dropdown, auto-complete combo and combo box become combo
        /// wrappers. Buttons get button wrappers, and any other type gets the generic control
        /// wrapper. A zero pointer gives null.
        /// </summary>
        private object CreateObject(IntPtr pUnk)
        {
            if ( IntPtr.Zero != pUnk )
            {
                switch((MsoControlType)CCOM.GetInt(pUnk, TypeOffset))
                {
                case MsoControlType.msoControlButtonPopup:
                case MsoControlType.msoControlSplitButtonPopup:
                case MsoControlType.msoControlSplitButtonMRUPopup:
                case MsoControlType.msoControlPopup:

                    return MSOControlPopUp(pUnk);
                case MsoControlType.msoControlButton:
                    return MSOControlButton(pUnk);
                case MsoControlType.msoControlDropdown:
                case MsoControlType.msoControlAutoCompleteCombo:
                case MsoControlType.msoControlComboBox:
                    return MSOControlComboBox(pUnk);
                default:
                    return MSOControl(pUnk);
                }
            }
            return null;
        }
        /// <summary>
        /// Each factory follows the same rule: the wrapper joins the list only if BindToPtr
        /// succeeds. Otherwise it is disposed and null comes back, so a failed bind leaves no
        /// entry.
        /// </summary>
        private object MSOControlButton(IntPtr pUnk)
        {
            MSOCommandBarButtonSinkHelper helper =
                new MSOCommandBarButtonSinkHelper(this);
            if (helper.BindToPtr(pUnk))
            {
                base.Add(helper);
                return helper;
            }
            helper.Dispose();
            return null;
        }
        private object MSOControlComboBox(IntPtr pUnk)
        {
            MSOCommandBarComboBoxSinkHelper helper =
                new MSOCommandBarComboBoxSinkHelper(this);
            if (helper.BindToPtr(pUnk))
            {
                base.Add(helper);
                return helper;
            }
            helper.Dispose();
            return null;
        }
        private object MSOControlPopUp(IntPtr pUnk)
        {
            MSOCommandBarPopUpSinkHelper helper =
                new MSOCommandBarPopUpSinkHelper(this);
            if (helper.BindToPtr(pUnk))
            {
                base.Add(helper);
                return helper;
            }
            helper.Dispose();
            return null;
        }
        private object MSOControl(IntPtr pUnk)
        {
            MSOCommandBarControlSinkHelper helper =
                new MSOCommandBarControlSinkHelper(this);
            if (helper.BindToPtr(pUnk))
            {
                base.Add(helper);
                return helper;
            }
            helper.Dispose();
            return null;
        }

        #endregion
        
        /// <summary>
        /// Uses Tag as the Parameter too.
        /// </summary>
        public ICommandBarControlEx Add(string Index, object _Type, object Tag)
        {
            return this.Add(Index, _Type, Tag, Tag);
        }
        
        /// <summary>
        /// Id, Before and Temporary are passed as Type.Missing, so only Tag can drive the
        /// FindControl search.
        /// </summary>
        public ICommandBarControlEx Add(string Index, object _Type, object Tag, object Parameter)
        {
            return this.Add(Index, _Type, Type.Missing, Tag, Parameter, Type.Missing, Type.Missing);
        }
        
        /// <summary>
        /// An existing control is returned as is, and its caption and tag are left alone. Only a
        /// newly created control gets Index as caption and, when Tag is a string, that tag. If
        /// creation or binding fails, the result is null.
        /// </summary>
        public ICommandBarControlEx Add(string Index, object _Type, object Id, object Tag, object Parameter, object Before, object Temporary)
        {
            object control;object created;
            // By Index
            if ( null == ( control = this.GetObject( Index, _Type, Id, Tag ) ) )
            {
                // Create By
                if ( null != ( created = CreateObject( SinkHelper.Add( _Type, Id, Parameter, Before, Temporary ) ) ) )
                {
                    control = created;
                    SetCaption( control, Index, Tag );
                }
            }
            return control as ICommandBarControlEx;
        }

        
        /// <summary>
        /// Searches in two steps. FindControl on the owning bar runs only when Id or Tag is given.
        /// The native Item lookup by Index runs only if that finds nothing and Index is an int or a
        /// string. Either pointer goes through GetObject with release on.
        /// </summary>
        public ICommandBarControlEx GetObject(object Index, object _Type, object Id, object Tag)
        {
            IntPtr pUnk = IntPtr.Zero;
            // Find Control
            if ( IntPtr.Zero == pUnk )
                if ( !Type.Missing.Equals( Id ) || !Type.Missing.Equals( Tag ) )
                    pUnk = CommandBar.SinkHelper.FindControl(_Type, Id, Tag, Type.Missing, true);
            if ( IntPtr.Zero == pUnk )
                if ( null != Index && !Type.Missing.Equals( Index ) )
                    if ( Index is int || Index is string ) 
                        pUnk = SinkHelper.Item(Index);

            return GetObject(pUnk, true);
        }
        /// <summary>
        /// Returns null when the pointer does not answer QueryInterface for the control interface.
        /// Otherwise it reads id and instance id from the queried interface and releases it. The
        /// original pointer is released only when fRelease is true, so Load passes false and
        /// releases it itself.
        /// </summary>
        public ICommandBarControlEx GetObject(IntPtr pUnk, bool fRelease)
        {
            object wrapper = null;
            IntPtr control;

            if ( CCOM.QueryInterface( pUnk, IIDLIB.IID_IMsoCommandBarControl, out control ) )
            {
                int id = CCOM.GetInt( control, IdOffset );
                int instanceId = CCOM.GetInt( control, InstanceIdOffset );
                wrapper = FindById( id, instanceId );
                CCOM.Release(control);
            }

            if (fRelease)
            {
                CCOM.Release(pUnk);
            }
            return wrapper as ICommandBarControlEx;
        }
        
        /// <summary>
        /// Returns the first wrapper in list order that matches by id or instance id. Each type
        /// test runs only if the earlier ones did not match, and a match breaks out of the loop
        /// with item still holding that wrapper.
        /// </summary>
        private ICommandBarControlEx FindById(int ArgId, int INSTANCEID)
        {
            object item = null;
            bool found = false;
            int count = Count;

            for (int index = 0; index < count && !found; index++)
            {
                ICommandBarControlEx control = base[index];

                item = control;
                if ( control != null )
                {
                    if ( item is MSOCommandBarButtonSinkHelper && (found = Matches((MSOCommandBarButtonSinkHelper)item, ArgId, INSTANCEID)))
                        break;
                    if ( !found && item is MSOCommandBarPopUpSinkHelper && ( found = Matches( (MSOCommandBarPopUpSinkHelper)item, ArgId, INSTANCEID)))
                        break;
                    if ( !found && item is MSOCommandBarComboBoxSinkHelper && ( found = Matches( (MSOCommandBarComboBoxSinkHelper)item, ArgId, INSTANCEID)))
                        break;
                    if ( !found && item is MSOCommandBarControlSinkHelper && ( found = Matches( (MSOCommandBarControlSinkHelper)item, ArgId, INSTANCEID)))
                        break;
                }
            }
            if (!found)
                return null;
            return item as ICommandBarControlEx;
        }
        

        #region Load

        /// <summary>
        /// Reads public static fields of T and takes the first cspc attribute on each. Each such
        /// attribute creates or finds one control, in field order. Fields without the attribute are
        /// skipped.
        /// </summary>
        public void Load(System.Reflection.Assembly asm, Type T)
        {
            if (null == T)
            {
                return;
            }
            System.Reflection.FieldInfo[] fields = T.GetFields(System.Reflection.BindingFlags.CreateInstance
                        | System.Reflection.BindingFlags.Static
                        | System.Reflection.BindingFlags.Public);
            object[] attributes;
            
            foreach (System.Reflection.FieldInfo field in fields)
            {
                attributes = field.GetCustomAttributes(typeof(cspc), false);
                if ((null != attributes) && (attributes.Length > 0))
                {
                    Load(asm, attributes[0] as cspc);
                }
            }
        }

        
        public void Load(System.Reflection.Assembly asm, cspc spc)
        {
            if ( null == spc )
                return;
            // A user control is always created as a popup, whatever type spc.T names.
            MsoControlType controlType = spc.UserControl ? MsoControlType.msoControlPopup : spc.T;

            // The three-argument Add makes spc.ID both the Tag and the Parameter for lookup, with
            // Caption1 as Index. An existing control with that tag is reused, not duplicated.
            ICommandBarControlEx control = Add(spc.Caption1, (int)controlType, spc.ID);
            if ( null == control )
                return;

            control.Control.BeginGroup = spc.BeginGroup;
            // Tag and Parameter are written again because Add sets the tag only on new controls
            // and only when it is a string.
            control.Control.Tag = spc.ID;
            control.Control.Parameter = spc.ID;


            control.Control.Visible = spc.Visible;
            control.Control.Enabled = spc.Enabled;


            // Width applies only to edit, dropdown, popup and combo box types. Other types keep
            // their native width.
            switch (controlType)
            {
                case MsoControlType.msoControlEdit:
                case MsoControlType.msoControlDropdown:
                case MsoControlType.msoControlPopup:
                case MsoControlType.msoControlComboBox:
                    control.Control.Width = spc.Width;
                    break;
            }

            switch (controlType)
            {
                case MsoControlType.msoControlButton:
                    Load(asm, spc, control as MSOCommandBarButtonSinkHelper);
                    break;
            }
            // Enabled is forced off here, which overrides the spc.Enabled value set above for user
            // controls.
            if (spc.UserControl)
            {
                control.Control.Enabled = false;
                control.Window.Properties.SetUserDropDown(spc.UserDrowDown);
                control.EnsureControl();
            }
        }
        /// <summary>
        /// Sets style and state, then loads the face and after it the mask. UseDefault picks
        /// FaceId1 and MaskId1, or else FaceId2 and MaskId2. Example: assembly "Addin", PathFace
        /// "S" and face id 12 give "face_Addin.dll#_WN_12S".
        /// </summary>
        public void Load(System.Reflection.Assembly asm, cspc spc, MSOCommandBarButtonSinkHelper button)
        {
            if ((null == spc) || (null == button))
                return;
            button.SinkHelper.Style = spc.S;
            button.SinkHelper.State = spc.state;
            Load(asm, button,
                string.Format(ResourceNameFormat, asm.GetName().Name, spc.PathFace, spc.UseDefault ? spc.FaceId1 : spc.FaceId2), true);
            Load(asm, button,
                string.Format(ResourceNameFormat, asm.GetName().Name, spc.PathMask, spc.UseDefault ? spc.MaskId1 : spc.MaskId2), false);
        }
        /// <summary>
        /// A null assembly or button, an empty name or a missing resource returns without any
        /// change. The stream and the decoded image are both disposed after the conversion, even if
        /// it throws.
        /// </summary>
        public void Load(System.Reflection.Assembly asm, MSOCommandBarButtonSinkHelper button, string R, bool fFaceId)
        {
            if ((null == asm) || (null == button))
            {
                return;
            }
            if (string.IsNullOrEmpty(R))
            {
                return;
            }

            using (System.IO.Stream s = asm.GetManifestResourceStream(R))
            {
                if (null != s)
                {
                    Image img = Image.FromStream(s);
                    try
                    {
                        Load(button, picdsp.ImageToPictureDisp(img), fFaceId);
                    }
                    finally
                    {
                        if (null != img) img.Dispose();
                    }
                }
            }
        }
        /// <summary>
        /// Only COM objects are assigned. Any other picture is ignored. fFaceId true sets the
        /// picture, false sets the mask.
        /// </summary>
        public void Load(MSOCommandBarButtonSinkHelper button, object pic, bool fFaceId)
        {
            if (null == button)
            {
                return;
            }
            if ((null == pic) || (!Marshal.IsComObject(pic)))
            {
                return;
            }
            if ( fFaceId )
                button.SinkHelper.VB6Picture = pic;
            else
                button.SinkHelper.VB6Mask = pic;
        }

        /// <summary>
        /// The suffix is "S" for a face and "A" for a mask. Example: z "7" as a face in assembly
        /// "Addin" gives "face_Addin.dll#_WN_7S".
        /// </summary>
        public void LoadIco(System.Reflection.Assembly asm, MSOCommandBarButtonSinkHelper button, string z, bool fFaceId)
        {
            Load(asm, button,
                string.Format(ResourceNameFormat, asm.GetName().Name, fFaceId ? "S" : "A", z), fFaceId);
        }
                
        #endregion
        
        
        #region Matching and captions
        
        /// <summary>
        /// An id matches only when it is above 1. Otherwise the instance id must be above 0 and
        /// equal. With ArgId 1 and instance id 0, nothing matches.
        /// </summary>
        static bool Matches(MSOCommandBarButtonSinkHelper helper, int ArgId, int INSTANCEID)
        {
            if ( null == helper )
                return false;
            if ( ArgId > 1 && helper.SinkHelper.Control.Id == ArgId )
                return true;
            return INSTANCEID > 0 && helper.SinkHelper.Control.InstanceId == INSTANCEID;
        }
        static bool Matches(MSOCommandBarComboBoxSinkHelper helper, int ArgId, int INSTANCEID)
        {
            if ( null == helper )
                return false;
            if ( ArgId > 1 && helper.SinkHelper.Control.Id == ArgId )
                return true;
            return INSTANCEID > 0 && helper.SinkHelper.Control.InstanceId == INSTANCEID;
        }
        static bool Matches(MSOCommandBarPopUpSinkHelper helper, int ArgId, int INSTANCEID)
        {
            if ( null == helper )
                return false;
            if (ArgId > 1 && helper.SinkHelper.Control.Id == ArgId)
                return true;
            return INSTANCEID > 0 && helper.SinkHelper.Control.InstanceId == INSTANCEID;
        }
        /// <summary>
        /// The generic wrapper reads Id and InstanceId from its sink helper directly, not through a
        /// Control property as the other three do.
        /// </summary>
        static bool Matches(MSOCommandBarControlSinkHelper helper, int ArgId, int INSTANCEID)
        {
            if ( null == helper )
                return false;
            if (ArgId > 1 && helper.SinkHelper.Id == ArgId)
                return true;
            return INSTANCEID > 0 && helper.SinkHelper.InstanceId == INSTANCEID;
        }
        
        /// <summary>
        /// Tries button, combo box, popup and generic wrapper in that order. An object of none of
        /// these types returns false.
        /// </summary>
        static bool SetCaption(object control, string caption, object tag)
        {
            if (null == control)
                return false;
            MSOCommandBarButtonSinkHelper button = null;
            button = control as MSOCommandBarButtonSinkHelper;
            if (button != null)
            {
                return SetCaption(button, caption, tag);
            }

            MSOCommandBarComboBoxSinkHelper comboBox = null;
            comboBox = control as MSOCommandBarComboBoxSinkHelper;
            if (comboBox != null)
            {
                return SetCaption(comboBox, caption, tag);
            }


            MSOCommandBarPopUpSinkHelper popUp = null;
            popUp = control as MSOCommandBarPopUpSinkHelper;
            if (popUp != null)
            {
                return SetCaption(popUp, caption, tag);
            }

            MSOCommandBarControlSinkHelper other = null;
            other = control as MSOCommandBarControlSinkHelper;
            return other != null && SetCaption(other, caption, tag);
        }

        /// <summary>
        /// The caption is always written. The tag changes only when a string is passed, so a boxed
        /// number leaves the existing tag in place.
        /// </summary>
        static bool SetCaption(MSOCommandBarButtonSinkHelper helper, string caption, object tag)
        {
            if ( null == helper )
                return false;

            helper.SinkHelper.Control.Caption = (
                caption
                );
            if (tag is string)
                helper.SinkHelper.Control.Tag = System.Convert.ToString(tag);
            return true;
        }
        static bool SetCaption(MSOCommandBarComboBoxSinkHelper helper, string caption, object tag)
        {
            if ( null == helper )
                return false;
            helper.SinkHelper.Control.Caption = (
                caption
                );
            if (tag is string)
                helper.SinkHelper.Control.Tag = System.Convert.ToString(tag);
            return true;
        }
        
        static bool SetCaption(MSOCommandBarPopUpSinkHelper helper, string caption, object tag)
        {
            if ( null == helper )
                return false;
            helper.SinkHelper.Control.Caption = (
                caption
                );
            if (tag is string)
                helper.SinkHelper.Control.Tag = System.Convert.ToString(tag);
            return true;
        }

        static bool SetCaption(MSOCommandBarControlSinkHelper helper, string caption, object tag)
        {
            if ( null == helper )
                return false;
            helper.SinkHelper.Caption = (
                caption
                );
            if (tag is string)
                helper.SinkHelper.Tag = System.Convert.ToString(tag);
            return true;
        }

        #endregion

        /// <summary>
        /// Each control's exception is swallowed so one failing control does not stop the rest from
        /// being notified.
        /// </summary>
        public void OnUIActivate()
        {
            foreach (ICommandBarControlEx control in this)
            {
                if ( null == control )
                    continue;
                try
                {
                    control.OnUIActivate();
                }
                catch (Exception)
                {
                }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Release runs for both disposal paths. Only the managed path disposes the native
        /// collection wrapper and clears the three references. The flag set at the end makes later
        /// calls return at once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
            {
                return;
            }
            
            Release();

            if (disposing)
            {
                //Free managed objects.
                DisposeSinkHelper();
                
                Popup = null;
                CommandBar = null;
                SinkHelper = null;
            }

            disposed = true;
        }

        /// <summary>
        /// A null check is needed because the reference is cleared right after this call in
        /// Dispose(bool).
        /// </summary>
        private void DisposeSinkHelper()
        {
            if ( null != SinkHelper )
            {
                ((IDisposable)SinkHelper).Dispose();
            }
        }
        #endregion
    }
}
