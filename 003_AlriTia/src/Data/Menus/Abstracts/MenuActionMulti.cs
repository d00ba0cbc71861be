/*
 * A menu action that, when its inherited handler fires, passes every collected parameter to one
 * EventHandler as a single list. Each constructor gives the base a null handler, keeps the
 * multi-parameter handler, adds the supplied Action to the actions event, and subscribes
 * InvokeActions to the inherited handler. Parameters gathered through AddParam reach the handler
 * when the action runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using AlriTia.Data.Menus.Abstracts;


namespace AlriTia.Data.Menus.Abstracts
{
    public class MenuActionMulti : MenuAction
    {


        public event Action actions;


        /// <summary>
        /// The base receives null so that InvokeActions, added below, is what the inherited handler
        /// runs.
        /// </summary>
        public MenuActionMulti(string label, Image icon, Action handler, EventHandler multiParamsHandler)
            : base(label, icon, null)
        {
            CanBeMulti = true;
            this.multiParamsHandler = multiParamsHandler;
            actions += handler;
            base.handler += InvokeActions;
        }

        public MenuActionMulti(string label, Image icon, Action handler, ConditionDD condition, EventHandler multiParamsHandler)
            : base(label, icon, null, condition)
        {
            CanBeMulti = true;
            this.multiParamsHandler = multiParamsHandler;
            actions += handler;
            base.handler += InvokeActions;
        }

        public MenuActionMulti(string label, Image icon, Action handler, ConditionD condition, EventHandler multiParamsHandler)
            : base(label, icon, null, condition)
        {
            CanBeMulti = true;
            this.multiParamsHandler = multiParamsHandler;
            actions += handler;
            base.handler += InvokeActions;
        }

        public MenuActionMulti(string label, Image icon, Action handler, MenuActions subMenu, EventHandler multiParamsHandler)
            : base(label, icon, null, subMenu)
        {
            CanBeMulti = true;
            this.multiParamsHandler = multiParamsHandler;
            actions += handler;
            base.handler += InvokeActions;
        }

        public MenuActionMulti(string label, Image icon, Action handler, ConditionD condition, MenuActions subMenu, EventHandler multiParamsHandler)
            : base(label, icon, null, condition, subMenu)
        {
            CanBeMulti = true;
            this.multiParamsHandler = multiParamsHandler;
            actions += handler;
            base.handler += InvokeActions;
        }


        /// <summary>
        /// This can only be set from inside the class, which happens in the constructors.
        /// </summary>
        public EventHandler multiParamsHandler { get; private set; }

        /// <summary>
        /// Entries only ever grow through AddParam, since this class never clears the list, so
        /// parameters pile up across invocations.
        /// </summary>
        public List<object> paramsList = new List<object>();

        private object _param;


        /// <summary>
        /// This is kept apart from paramsList, and AddParam never changes it.
        /// </summary>
        public object Param { get { return _param; } set { _param = value; } }

        public void AddParam(object param)
        {
            paramsList.Add(param);
        }

        /// <summary>
        /// With no handler this does nothing; otherwise the list itself is passed as the sender, so
        /// the handler sees the live list rather than a copy.
        /// </summary>
        public void InvokeActions()
        {
            if (multiParamsHandler != null)
                multiParamsHandler(paramsList, EventArgs.Empty);
        }
    }
}
