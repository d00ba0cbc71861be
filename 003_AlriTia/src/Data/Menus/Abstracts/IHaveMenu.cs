/*
 * Exposes menu actions in a string-keyed dictionary and a method for adding an action.
 */
using System.Collections.Generic;

namespace AlriTia.Data.Menus.Abstracts
{
    public interface IHaveMenu
    {
        Dictionary<string, MenuAction> Actions { get; }
        void AddMenuAction(MenuAction action);        
    }
}
