namespace AlriTia.Extra
{
    /// <summary>
    /// Marks the UI-made stand-ins of stored content (MoreQuameLia.Types fakes).
    /// </summary>
    public interface IBaseContentClassFake
    {
    }
}
