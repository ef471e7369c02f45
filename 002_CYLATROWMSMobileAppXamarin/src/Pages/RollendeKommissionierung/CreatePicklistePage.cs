namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.RollendeKommissionierung
{
    /// <summary>
    /// Both picking flows create their pick list from a template the same way (their view models
    /// share Kommissionierung.CreatePicklisteViewModel), so this page is the Sammelkommissionierung
    /// one under the key of this flow.
    /// </summary>
    public class CreatePicklistePage : Sammelkommissionierung.CreatePicklistePage
    {
    }
}
