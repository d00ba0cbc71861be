/*
 * Attribute that carries one Done flag, set through its constructor.
 */
using System;

namespace AlriTia.Auxilliary
{
    class UIFacadeAssigned : Attribute
    {
        public bool Done { get; set; }

        public UIFacadeAssigned(bool done)
        {
            this.Done = done;
        }
    }
}
