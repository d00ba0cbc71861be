/*
 * Contract for a tag record that joins the sharing members of IShareWith and the stage members of
 * IHaveStages with flags, creator and owner data, redirect, keyword and custom-value members.
 */
using System;
using System.Collections.Generic;
using QuariVia.Outlook;

namespace QuariVia.Data
{
    public interface ITag : IShareWith, Classes.IHaveStages
    {
        bool IsRestricted { get; set; }

        long Creator { get; }

        long SelfParent { get; }

        Dictionary<string, object> CustomValues { get; }

        DateTime CRDate { get; }

        bool IsGroup { get; }

        string UniqueID { get; }

        bool IsPublic { get; }

        bool IsOutlookCategory { get; }

        string Details { get; set; }

        bool IsSystem { get; }

        bool Hidden { get; set; }

        long ReDirect { get; set; }

        bool CanRedirect { get; }

        bool Locked { get; set; }

        int Public { get; set; }

        List<ContactClass> Owners { get; }

        string UID { get; }

        string Overview { get; }

        string Keywords { get; set; }

        bool UseKeywords { get; set; }

        string StakeHolderName { get; }

        bool IsNew { get; set; }

        /// <summary>
        /// Children are typed as ITag themselves, so a tag hierarchy can be walked recursively
        /// through this property.
        /// </summary>
        List<ITag> SubWorkspaces { get; }
    }
}
