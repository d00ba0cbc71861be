/*
 * Provides the base wizard page as a fixed-size user control whose defaults describe a single
 * page: no sub-pages, no next or previous page, never skipped, and able to continue. Derived pages
 * override the virtual members and use CanContinue's protected setter, which raises
 * CanContinueChanged only when the value actually changes. The hosting wizard can assign
 * WizardLoadPage and SharedSettingsObject. A page calls InvokeWizardLoadPage to ask that host to
 * show another page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlriTia.Windows.GettingStarted
{
    [ToolboxItem(false)]
    public class WizardPageControl : UserControl, IWizardPage
    {
        private IContainer components = null;

        public WizardPageControl()
        {
            InitializeComponent();
        }

        public virtual Control Control
        {
            get { return this; }
        }

        public virtual bool HasMorePages
        {
            // True only when a derived class overrides Pages to return a non-empty list; the base
            // Pages returns null, so this is false by default.
            get { return Pages != null && Pages.Count > 0; }
        }

        private EventHandler canContinueChangedHandler;

        private Action<IWizardPage> wizardLoadPage;

        public virtual List<IWizardPage> Pages
        {
            get { return null; }
        }

        /// <summary>
        /// Starts true, so a page that never sets CanContinue lets the wizard proceed.
        /// </summary>
        private bool canContinue = true;

        public virtual bool CanContinue
        {
            get { return this.canContinue; }
            protected set
            {
                // Equal values return without raising the event, so setting false twice in a row
                // notifies listeners once.
                if (value != this.canContinue)
                {
                    this.canContinue = value;
                    this.InvokeCanContinueChanged();
                }
            }
        }

        public virtual void PageEntered(WizardFacade.IWizardButtons buttons) {}

        public virtual void Done()
        {
        }

        public event EventHandler CanContinueChanged
        {
            add
            {
                // lockless add handler (lightweight event handling)
                EventHandler current = canContinueChangedHandler, previous, newValue;
                // Compare-and-swap retry: the combined delegate is written only if the field still
                // holds the delegate it was built from. Otherwise CompareExchange returns the
                // newer value and the loop rebuilds from it, so a concurrent add or remove is not
                // lost.
                do
                {
                    previous = current;
                    newValue = (EventHandler)Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref canContinueChangedHandler, newValue, previous);
                } while (current != previous);
            }
            remove
            {
                // lockless remove handler (lightweight event handling)
                EventHandler current = canContinueChangedHandler, previous, newValue;
                do
                {
                    previous = current;
                    // Delegate.Remove returns null when the last handler is removed, leaving the
                    // field null for InvokeCanContinueChanged to check.
                    newValue = (EventHandler)Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref canContinueChangedHandler, newValue, previous);
                } while (current != previous);
            }
        }

        protected void InvokeCanContinueChanged()
        {
            // Copying the field to a local means a handler removed after the null check cannot
            // leave a null delegate to call.
            EventHandler handler = canContinueChangedHandler;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public virtual IWizardPage GetNextPage()
        {
            return null;
        }

        public virtual IWizardPage GetPrevPage()
        {
            return null;
        }


        public virtual Action<IWizardPage> WizardLoadPage
        {
            get
            {
                return this.wizardLoadPage;
            }
            set
            {
                this .wizardLoadPage = value;
            }
        }

        public virtual void WizardNextPage(System.ComponentModel.HandledEventArgs obj)
        { 
        }

        public virtual void WizardPrevPage(System.ComponentModel.HandledEventArgs obj)
        {
        }

        protected void InvokeWizardLoadPage(IWizardPage page)
        {
            
            // With no host delegate assigned, the request is ignored rather than throwing.
            if  (this .WizardLoadPage != null)
            {
                this.WizardLoadPage(page);
            }

        }
        public virtual bool Skip
        {
            get
            {

                return false;
            }
        }

        private IWizardSharedSettings wizardSharedSettingsObject;
        public  IWizardSharedSettings SharedSettingsObject
        {
            get
            {
                return wizardSharedSettingsObject;
            }
            set
            {
                wizardSharedSettingsObject = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Pins the page at 403 by 451 by giving the minimum, maximum and actual size the same
        /// value, with font-based scaling at 6 by 13.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.MaximumSize = new Size(403, 451);
            this.MinimumSize = new Size(403, 451);
            this.Name = "WizardPageControl";
            this.Size = new Size(403, 451);
            this.ResumeLayout(false);
        }
    }
}
