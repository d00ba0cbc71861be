/*
 * Do-nothing ISideBarControl for use when no real sidebar exists: its commands are empty, and its
 * queries return null, zero, false or empty points. It keeps only a UI facade, a lock count and a
 * history that is created on first use.
 */
using System;
using System.Drawing;
using QuariVia.Data;
using static AlriTia.Proxies.SideBarAssistant;
using AlriTia.SideBar;

namespace AlriTia.Extra
{
    public sealed partial class MoreQuameLia
    {
        public sealed class NullDevices
        {
            public static SideBarControlEmpty SideBarControl
                {
                    // Returns a new instance on every read, so lock state, facade and history do
                    // not carry over between reads; keep the returned object to use them.
                    get { return new SideBarControlEmpty(); } 
                }

            public class SideBarControlEmpty : ISideBarControl, IUseUIFacade
            {
                #region ISideBarControl Members

                public void SetUIFacade(UIFacade facade)
                {
                    UIFacade = facade;
                }

                /// <summary>
                /// Set only through SetUIFacade and null until then.
                /// </summary>
                public UIFacade UIFacade { get; private set; }

                public IBaseData LastHeaderElement
                {
                    // Always null, since this control never processes a header.
                    get { return null; }
                }

                public void ProcessData(IBaseData baseHeader)
                {
                }

                public void InitSideBar()
                {
                }

                #endregion

                #region ISideBarControl Members


                public void StandBy()
                {
                }

                public void StandBy(string title, string standByText)
                {
                }

                public bool IsStandBy
                {
                    get { return false; }
                }

                #endregion

                #region ISideBarControl Members

                public IntPtr Handle
                {
                    get { return IntPtr.Zero; }
                }

                public Point Location
                {
                    get { return Point.Empty; }
                }

                public Point PointToScreen(Point point)
                {
                    // Returns Point.Empty whatever point is passed.
                    return Point.Empty;
                }

                public int Width
                {
                    get { return 0; }
                }

                #endregion

                #region ISideBarControl Members

                /// <summary>
                /// Lock depth: Lock and Locked = true add one, while Unlock and Locked = false take
                /// one off.
                /// </summary>
                private int lockCounter = 0;

                public bool Locked {
                    get { return lockCounter != 0; }
                    set {
                        if (value) lockCounter++;
                        else lockCounter--;
                    
                        // Clamps at 0, so extra unlocks cannot push the count negative and leave a
                        // later Lock still unlocked. Example: with the counter at 0, Locked =
                        // false gives -1, which is clamped to 0; one Lock then gives 1 and Locked
                        // is true.
                        lockCounter = Math.Max(lockCounter, 0);
                    }
                }

                public void Lock() {
                    lockCounter++;
                }

                public bool Unlock() {
                    lockCounter = Math.Max(lockCounter - 1, 0);
                    // True only once every Lock has been matched. Example: Lock, Lock, Unlock
                    // returns false; a second Unlock returns true, and further calls keep
                    // returning true.
                    return lockCounter == 0;
                }

                #endregion

                #region ISideBarControl Members

                private History<IBaseData> historyManager;

                public History<IBaseData> HistoryManager
                {
                    get
                    {
                        // Created on first read and reused after that for this instance.
                        if (historyManager == null)
                            historyManager = new History<IBaseData>();
                        return historyManager;
                    }
                }

                public void DrillDownNextItem()
                {
                }

                public void DrillDownPrevItem()
                {
                }

                public void GlobeClicked()
                {
                }

                #endregion
            }
        }
    }
}
