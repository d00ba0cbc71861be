/*
 * Contract for items that expose stages both as a settable string and as a read-only list, plus a
 * CommitChanges step.
 */
using System.Collections.Generic;

namespace QuariVia.Data.Classes
{
    public interface IHaveStages
    {
        string Stages { get; set; }

        List<string> StagesList { get; }

        void CommitChanges();
    }
}
