/*
 * Wraps a COM folder descriptor object and exposes its folder-kind queries as boolean properties.
 * Each property returns false when no descriptor is held. Otherwise it calls the matching
 * descriptor method, which hands its answer back through an out object, and converts that object
 * with Convert.ToBoolean. Release and the disposal path share the descriptor field: the field is
 * cleared once the release call returns 0, and Dispose runs Release at most once, guarded by a
 * disposed flag.
 */
using System;

namespace veltatra.MAPI
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MAPIFOLDERDESCRIPTOR : IDisposable
    {
        /// <summary>
        /// Held COM descriptor; while it is null every flag property reports false without making
        /// any COM call.
        /// </summary>
        private IMAPIFOLDERDESCRIPTOR descriptor;
        public MAPIFOLDERDESCRIPTOR()
        {
            descriptor = null;
        }
        public IMAPIFOLDERDESCRIPTOR Descriptor
        {
            get { return descriptor; }
        }
        public bool FLAG_ROOT
        {
            get
            {
                // Null guard repeated in every property, so a missing descriptor reads as "not
                // this folder kind" instead of throwing a NullReferenceException.
                if (Descriptor == null)
                    return false;
                object ob;
                Descriptor.FLAG_ROOT(out ob);
                // Convert.ToBoolean turns the boxed answer into a bool: a null out value gives
                // false and a nonzero number gives true.
                return Convert.ToBoolean(ob);
            }
        }
        public bool FLAG_INBOX
        {
            get
            {
                if (Descriptor == null)
                    return false;
                object ob;
                Descriptor.FLAG_INBOX(out ob);
                return Convert.ToBoolean(ob);
            }
        }
        public bool FLAG_OUTBOX
        {
            get
            {
                if (Descriptor == null)
                    return false;
                object ob;
                Descriptor.FLAG_OUTBOX(out ob);
                return Convert.ToBoolean(ob);
            }
        }
        public bool FLAG_SENTITEMS
        {
            get
            {
                if (Descriptor == null)
                    return false;
                object ob;
                Descriptor.FLAG_SENTITEMS(out ob);
                return Convert.ToBoolean(ob);
            }
        }
        public bool FLAG_WASTEBASKET
        {
            get
            {
                if (Descriptor == null)
                    return false;
                object ob;
                Descriptor.FLAG_WASTEBASKET(out ob);
                return Convert.ToBoolean(ob);
            }
        }
        public bool FLAG_DRAFT
        {
            get
            {
                if (Descriptor == null)
                    return false;
                object ob;
                Descriptor.FLAG_DRAFT(out ob);
                return Convert.ToBoolean(ob);
            }
        }
        public bool FLAG_JUNK
        {
            get
            {
                if (Descriptor == null)
                    return false;
                object ob;
                Descriptor.FLAG_JUNK(out ob);
                return Convert.ToBoolean(ob);
            }
        }
        public bool FLAG_RSS
        {
            get
            {
                if (Descriptor == null)
                    return false;
                object ob;
                Descriptor.FLAG_RSS(out ob);
                return Convert.ToBoolean(ob);
            }
        }
        public bool IsInbox
        {
            get
            {
                if (Descriptor == null)
                    return false;
                object ob;
                Descriptor.IsInbox(out ob);
                return Convert.ToBoolean(ob);
            }
        }
        public bool IsSentItems
        {
            get
            {
                if (Descriptor == null)
                    return false;
                object ob;
                Descriptor.IsSentItems(out ob);
                return Convert.ToBoolean(ob);
            }
        }
        public bool IsUserDefined
        {
            get
            {
                if (Descriptor == null)
                    return false;
                object ob;
                Descriptor.IsUserDefined(out ob);
                return Convert.ToBoolean(ob);
            }
        }
        /// <summary>
        /// When the release call returns a nonzero count, the reference is kept, so a later Release
        /// or Dispose calls it again on the same object. Only at 0 is the field nulled, after which
        /// the flags fall back to false.
        /// </summary>
        public void Release()
        {
            if (descriptor != null && CCOM.ReleaseComObj(descriptor) == 0)
                descriptor = null;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        private bool _disposed = false;
        /// <summary>
        /// With disposing false, Release still runs, but the field is cleared only by Release's own
        /// zero check. The _disposed flag stops a second Dispose from releasing again.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                Release();
                if (disposing)
                {
                    descriptor = null;
                }
                _disposed = true;
            }
        }
    }
}
