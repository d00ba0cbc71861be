using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Timers;

using AlriTia.Controls.Indi.Extra.Transitions;

namespace AlriTia.Controls.Indi.Extra
{    
    /// <summary>
    /// Transition animations between control and specific Top & Left properties
    /// as well as other customizations
    /// 1. Not thread safe
    /// 2. Can be used in any control
    /// 3. If control was diposed before the time expires then it will stop automatically
    /// </summary>
    public class ControlTransition
    {
        public ControlTransition()
        {
            this.ListTransitionedProperties = new List<TransitionedPropertyInfo>();            
        }        

        /// <summary>
        /// List of controls to be transitioned together
        /// </summary>
        List<TransitionedPropertyInfo> ListTransitionedProperties;


        #region Transitioned properties info
        public class TransitionedPropertyInfo
        {
            /// <summary>
            /// Reflection form: sets Target's integer property PropertyName from InitialValue to
            /// EndValue.
            /// </summary>
            public TransitionedPropertyInfo()
            {
            }

            private object target;

            public object Target
            {
                get { return target; }
                set { target = value; Control = value as Control; }
            }

            public string PropertyName { get; set; }

            public object InitialValue
            {
                get { return startValue; }
                set { startValue = Convert.ToInt32(value); }
            }

            public object EndValue
            {
                get { return Destination; }
                set { Destination = Convert.ToInt32(value); }
            }

            public TransitionedPropertyInfo(Control control, int destination, int startValue)
            {
                this.Control = control;
                this.Destination = destination;
                this.startValue = startValue;
            }

            /// <summary>
            /// Control on which the transition action will take effect
            /// </summary>
            public Control Control { get; set; }

            /// <summary>
            /// Final value of the property
            /// </summary>
            public int Destination { get; set; }

            private int startValue; 
            protected virtual void _setValue(int value)
            {
                var property = Target.GetType().GetProperty(PropertyName);
                property.SetValue(Target, Convert.ChangeType(value, property.PropertyType), null);
            }      
            
            /// <summary>
            /// Sets property value
            /// </summary>
            public void SetValue(int value) 
            {
                try
                {
                    // Disposed controls are skipped. This is how a transition stops acting on a
                    // control that was closed mid-animation.
                    if (Control == null || Control.IsDisposed || (Control.Disposing == true))
                    {
                        return;
                    }

                    if (Control.InvokeRequired)
                    {
                        Action<int> d = new Action<int>(SetValue);
                        IAsyncResult res = Control.BeginInvoke(d, new object[] { value });
                        // The timer thread waits at most 50 ms for the UI thread to apply the
                        // value, so a busy UI thread only delays the next tick by that much.
                        res.AsyncWaitHandle.WaitOne(50);
                    }
                    else
                    {
                        _setValue(value);
                        Control.Refresh();
                    }
                }
                catch (Exception)
                {
                }
            }

            public void MoveByPercentage(double percentage)
            {
                // The start value is the property's value when this info was created. For example,
                // from 0 to 100 at 0.25, the result is roughly 25.
                SetValue(Utility.interpolate(startValue, this.Destination, percentage));
            }
        }

        /// <summary>
        /// Transition info for Top proprty
        /// </summary>
        internal class TransitionedPropertyInfoTop : TransitionedPropertyInfo
        {
            /// <summary>
            /// The start point is the control's current Top.
            /// </summary>
            public TransitionedPropertyInfoTop(Control control, int destination) :
                base(control, destination, control.Top)
            {
            }

            protected override void _setValue(int value)
            {
                Control.Top = value;
            }
        }

        /// <summary>
        /// Transition info for Left property
        /// </summary>
        internal class TransitionedPropertyInfoLeft : TransitionedPropertyInfo
        {
            /// <summary>
            /// The start point is the control's current Left.
            /// </summary>
            public TransitionedPropertyInfoLeft(Control control, int destination) :
                base(control, destination, control.Left)
            {
            }

            protected override void _setValue(int value)
            {
                Control.Left = value;
            }
        }
        #endregion

        #region Transitions

        void run()
        {
            // A running timer means a transition is in progress, so Run only adds its properties
            // to the current animation. Without a TransitionType nothing starts.
            if (timer != null || TransitionType == null) return;

            timer = new System.Timers.Timer(15);
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            m_Stopwatch.Reset();
            m_Stopwatch.Start();
            timer.Enabled = true;
        }

        public void Reset()
        {
            if (timer != null)
            {
                timer.Enabled = false;
                timer.Dispose();
                timer = null;
            }            
            lock (m_lock)
            {
                this.ListTransitionedProperties.Clear();
            }
        }

        private object m_lock = new object();

        System.Diagnostics.Stopwatch m_Stopwatch = new System.Diagnostics.Stopwatch();

        /// <summary>
        /// Add a function here that gets called after the transition succeeded
        /// </summary>
        public event EventHandler Callback;

        private void InvokeCallback(EventArgs e)
        {
            EventHandler callback = Callback;
            if (callback != null)
                callback(this, e);
        }

        /// <summary>
        /// Start transition amniation on the given control
        /// </summary>
        public void Run(params TransitionedPropertyInfo[] propertyInfos)
        {
            lock (m_lock)
            {
                this.ListTransitionedProperties.AddRange(propertyInfos);
            }
            run();
        }

        /// <summary>
        /// The properties Start animates.
        /// </summary>
        public List<TransitionedPropertyInfo> PropertiesChanges { get; set; }

        /// <summary>
        /// Runs PropertiesChanges, easing in and out over 250 ms unless a TransitionType was set.
        /// </summary>
        public void Start()
        {
            if (TransitionType == null) TransitionType = new TransitionType_EaseInEaseOut(250);
            Run(PropertiesChanges == null ? new TransitionedPropertyInfo[0] : PropertiesChanges.ToArray());
        }

        Transitions.ITransitionType transitionType;

        /// <summary>
        /// Type of the animations
        /// </summary>
        public Transitions.ITransitionType TransitionType
        {
            get { return transitionType; }
            set { transitionType = value; }
        }

        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (timer == null || TransitionType == null) return;
            // Elapsed fires on a thread-pool thread. The timer is paused while a tick is handled
            // so ticks never overlap, and it is re-enabled only if the transition has not
            // completed.
            this.timer.Enabled = false;

            // Progress comes from the stopwatch rather than from counting ticks, so a late tick
            // still moves the controls to where they should be by now.
            int elapsed = (int) this.m_Stopwatch.ElapsedMilliseconds;
            double percentage;
            bool completedAction;
            TransitionType.onTimer(elapsed, out percentage, out completedAction);
            
            // This is the same lock Reset uses, so clearing the list cannot happen while the
            // controls are being moved.
            lock (m_lock)
            {
                foreach (TransitionedPropertyInfo transitionedPropertyInfo in this.ListTransitionedProperties)
                {
                    transitionedPropertyInfo.MoveByPercentage(percentage);
                }
            }
            
            // if completed the action then stop the process and raises the callback event            
            if (completedAction)
            {
                m_Stopwatch.Stop();
                // The timer is disposed and set to null so the next Run can start a fresh one.
                if (timer != null) timer.Dispose();
                timer = null;
                InvokeCallback(EventArgs.Empty);
            }
            else
                timer.Enabled = true;            
        }

        /// <summary>
        /// Transition timer
        /// </summary>
        System.Timers.Timer timer = null;
        #endregion
    }
}
