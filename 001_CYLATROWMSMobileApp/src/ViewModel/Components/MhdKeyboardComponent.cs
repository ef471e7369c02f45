/*
 * Three members, Day, Month and Year, valued 0, 1 and 2 in declaration order.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public enum MhdKeyboardComponent
    {
        Day,
        Month,
        Year
    }
}
