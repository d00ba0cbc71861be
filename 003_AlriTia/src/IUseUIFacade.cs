/*
 * Exposes a UI facade and a method for assigning one.
 */
namespace AlriTia
{
    public interface IUseUIFacade
    {
        UIFacade UIFacade { get; }
        void SetUIFacade(UIFacade facade);
    }
}
