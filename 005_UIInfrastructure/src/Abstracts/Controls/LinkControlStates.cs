using System;
using System.Drawing;

namespace UIInfrastructure.Abstracts.Controls
{
    /// <summary>
    /// Base of the state sets of the link controls; each nested state is one look of a control.
    /// </summary>
    public class LinkControlStates
    {
        public abstract class LinkControlState : IDisposable
        {
            public abstract int Width { get; protected set; }

            public abstract int Height { get; protected set; }

            public virtual Region LinkRegion { get; protected set; }

            public virtual Image LinkImage { get; set; }

            public abstract void Dispose();
        }
    }
}
