/*
 * Wraps the application's explorers collection. BindToObject binds the sink helper to the
 * explorers pointer taken from the given application, stores that application and subscribes the
 * event sink. Release only releases the sink helper binding.
 */
using System.Runtime.InteropServices;

namespace veltatra.Office.Outlook
{
    [ComVisible(false)]
    public class OLExplorers
    {
        private ExplorersEvents_SinkHelper events;
        private OLExplorersSinkHelper sinkHelper;
        private OLApplication application;

        public OLExplorers() { SetEvents(new ExplorersEvents_SinkHelper()); SetSinkHelper(new OLExplorersSinkHelper()); }

        public ExplorersEvents_SinkHelper Events { get { return events; } }
        private void SetEvents(ExplorersEvents_SinkHelper s) { events = s; }
        public OLExplorersSinkHelper SinkHelper { get { return sinkHelper; } }
        private void SetSinkHelper(OLExplorersSinkHelper s) { sinkHelper = s; }
        public OLApplication Application { get { return application; } }
        private void SetApplication(OLApplication s) { application = s; }

        public bool BindToObject(OLApplication appObj)
        {
            bool bound = false;
            if (appObj != null)
            {
                // On a null appObj or a failed bind this returns false, the application is not
                // stored and no events are advised.
                bound = SinkHelper.BindToPtr(appObj.SinkHelper.LPExplorers);
                if (bound)
                {
                    SetApplication(appObj);
                    Advise();
                }
            }
            return bound;
        }

        public void Release()
        {
            SinkHelper.Release();
        }

        public bool Advise()
        {
            // Events.Parent is set whether or not the advise succeeded, so the sink can reach this
            // collection.
            bool advised = SinkHelper.m_COMSINK.Advise(Events, ref IIDLIB.IID_IExplorersEvents);
            Events.Parent = this;
            return advised;
        }
    }
}
