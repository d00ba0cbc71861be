namespace UIInfrastructure.Abstracts.Skin
{
    /// <summary>
    /// Marks the skin types that skinnable controls accept.
    /// </summary>
    public interface ISkin
    {
    }
}
