namespace CYLATRO.WMS.MobileApp.Core
{
    /// <summary>
    /// Marks the domain models that the <see cref="IDomainModelFactory"/> creates.
    /// </summary>
    public interface IDomainModel
    {
    }
}
