/*
 * Generic contract for receiving a skin update, restricted to ISkin types.
 */
namespace UIInfrastructure.Abstracts.Skin
{
    public interface ISkinnable<T> where T : ISkin
    {
        void SkinUpdate(T skin);
    }
}
