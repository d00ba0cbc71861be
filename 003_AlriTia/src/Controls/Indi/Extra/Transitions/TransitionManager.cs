/*
 * Runs a System.Timers timer that fires every 15 milliseconds. Each elapsed call returns at once
 * if the field is null, and otherwise switches the timer off and then on again. The constructor is
 * private, so only code inside this class can create an instance.
 */
using System.Timers;

namespace AlriTia.Controls.Indi.Extra.Transitions
{
    class TransitionManager
    {
        Timer m_Timer = null;

        private TransitionManager()
        {
            m_Timer = new Timer(15);
            m_Timer.Elapsed += new ElapsedEventHandler(onTimerElapsed);
            m_Timer.Enabled = true;
        }

        void onTimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (m_Timer == null) return;
            m_Timer.Enabled = false;

            m_Timer.Enabled = true;
        }        
    }
}
