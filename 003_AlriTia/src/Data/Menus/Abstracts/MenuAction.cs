/*
 * Describes one menu entry: its label, icon, enabled and checked state, an optional submenu, the
 * action to run and the conditions that decide when it applies. Every public constructor funnels
 * into the five-argument one, which puts shared defaults in place of null handlers and conditions.
 * Callers can add more handlers through the event or copy them from another item, and
 * DropDownHandler runs them all. Dispose releases the icon and any submenu.
 */
using System;
using System.Drawing;
using static AlriTia.Extra.More.Generics;

namespace AlriTia.Data.Menus.Abstracts
{
    public class MenuAction : IDisposable
    {
        #region Delegates

        /// <summary>
        /// Takes target strings; the ConditionDD constructor adapts a parameterless ConditionDD to
        /// this shape by ignoring them.
        /// </summary>
        public delegate bool ConditionD(params string[] strings);

        public delegate bool ConditionDD();

        #endregion

        /// <summary>
        /// Condition and ConditionTarget start as the same delegate, or the shared always-true one
        /// when none is given, but as public fields either can later be replaced on its own.
        /// </summary>
        public ConditionD Condition;
        public ConditionD ConditionTarget;

        private Action _handler;
        private MenuActions _subMenu;

        private string _label;
        private string _name;

        private Image _icon;

        private bool _enabled;

        private bool _canBeMulti;

        private bool _isJIT;

        private Func<MenuAction> _jitGen;

        private bool _separator;

        private bool _checked;

        private string _description;

        public MenuActions SubMenu { get { return _subMenu; } set { _subMenu = value; } }

        public string Label { get { return _label; } set { _label = value; } }

        public string Name { get { return _name; } set { _name = value; } }

        public Image Icon { get { return _icon; } set { _icon = value; } }

        public bool Enabled { get { return _enabled; } set { _enabled = value; } }

        public bool CanBeMulti { get { return _canBeMulti; } set { _canBeMulti = value; } }

        public bool IsJIT { get { return _isJIT; } set { _isJIT = value; } }

        public Func<MenuAction> JITGenMethod { get { return _jitGen; } set { _jitGen = value; } }

        /// <summary>
        /// Each read builds a new instance through the private constructor, so separators are never
        /// shared; it has no name, icon or handler.
        /// </summary>
        public static MenuAction Separator { get { return new MenuAction {IsSeparator = true}; } }

        public bool IsSeparator { get { return _separator; } private set { _separator = value; } }

        public bool Checked { get { return _checked; } set { _checked = value; } }

        public string Description { get { return _description; } set { _description = value; } }

        /// <summary>
        /// Adds to or removes from the delegate the constructor seeded, so subscribers run after
        /// the constructor's handler or the no-op.
        /// </summary>
        public event Action handler
        {
            add { _handler += value; }
            remove { _handler -= value; }
        }

        private static Action _noOpHandler = () => { };
        private static ConditionD _alwaysTrue = strings => true;

        /// <summary>
        /// Only Separator uses this; it sets Enabled but leaves the handler and conditions
        /// unassigned.
        /// </summary>
        private MenuAction()
        {
            Enabled = true;
        }

        public MenuAction(string name, Image icon, Action handler) : this(name, icon, handler, (ConditionD)null, null)
        {
        }

        public MenuAction(string name, Image icon, Action handler, ConditionD condition) : this(name, icon, handler, condition, null)
        {
        }

        /// <summary>
        /// Takes a condition that ignores the target strings.
        /// </summary>
        public MenuAction(string name, Image icon, Action handler, ConditionDD condition, MenuActions subMenu = null)
            : this(name, icon, handler, condition == null ? null : (ConditionD)(strings => condition()), subMenu)
        {
        }

        public MenuAction(string name, Image icon, Action handler, MenuActions subMenu) : this(name, icon, handler, (ConditionD)null, subMenu)
        {
        }

        /// <summary>
        /// The other public constructors chain here. A null handler becomes the shared no-op and a
        /// null condition the shared always-true delegate; name fills both Label and Name.
        /// </summary>
        public MenuAction(string name, Image icon, Action handler, ConditionD condition, MenuActions subMenu)
        {
            Enabled = true;
            IsSeparator = false;

            SubMenu = subMenu;

            Label = name;
            Name = name;

            Icon = icon;

            _handler = handler ?? _noOpHandler;
            Condition = condition ?? _alwaysTrue;

            ConditionTarget = condition ?? _alwaysTrue;
        }

        public void DropDownHandler(object sender, EventArgs e)
        {
            // Runs every delegate in the handler chain in subscription order; its signature lets
            // it be attached wherever an EventHandler is expected.
            _handler();
        }


        /// <summary>
        /// Disposing SubMenu passes the release down to the child items, and clearing _handler
        /// drops every subscribed delegate.
        /// </summary>
        public void Dispose()
        {
            Label = string.Empty;

            if (Icon != null) Icon.Dispose();

            if (SubMenu != null) SubMenu.Dispose();

            _handler = null;
        }

        public void CopyHandlerFromItem(MenuAction action)
        {
            // Appends the other item's whole invocation list; if both were built without a
            // handler, the shared no-op just appears twice.
            handler += action._handler;
        }
    }
}
