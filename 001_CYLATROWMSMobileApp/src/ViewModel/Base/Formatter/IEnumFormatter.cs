/*
 * Turns a value of T into a string through FormatEnum.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter
{
    /// <summary>
    /// T is contravariant, so an IEnumFormatter&lt;object&gt; can also be used as the formatter for
    /// any enum; nothing limits T to enums.
    /// </summary>
    public interface IEnumFormatter<in T>
    {
        string FormatEnum(T value);
    }
}
