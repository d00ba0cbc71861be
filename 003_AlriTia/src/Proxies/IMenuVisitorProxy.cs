/*
 * Builds menu actions for a visitor host element, enhances an existing action set using an
 * IBaseData owner, and accepts a UI facade.
 */
using QuariVia.Data;
using AlriTia.Controls.Wall.Tech;
using AlriTia.Data.Menus.Abstracts;
using AlriTia.Data.Abstracts;


namespace AlriTia.Proxies
{
    public interface IMenuVisitorProxy
    {
        MenuActions GenerateMenu(IElementVisitorHost element);
        /// <summary>
        /// Takes an existing MenuActions set and returns a MenuActions result, with the owner
        /// supplied as IBaseData.
        /// </summary>
        MenuActions EnhanceMenu(IElementVisitorHost element, MenuActions actions, IBaseData owner);        
        
        void SetUIFacade(UIFacade facade);
    }
}
