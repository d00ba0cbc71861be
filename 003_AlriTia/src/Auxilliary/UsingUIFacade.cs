/*
 * Two attributes: one records a Done flag given to its constructor, and the other carries no data.
 */
using System;

namespace AlriTia.Auxilliary
{
    class UsingUIFacade : Attribute
    {
        public bool Done { get; set; }
        public UsingUIFacade(bool done)
        {
            this.Done = done;
        }
    }

    class NoNeedForUIFacade : Attribute
    {
        public NoNeedForUIFacade() { }
    }
}
