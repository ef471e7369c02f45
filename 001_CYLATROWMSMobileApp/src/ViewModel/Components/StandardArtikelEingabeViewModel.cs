/*
 * Fixes the generic article entry view model to Artikel and WarenBuchungArtikelInfoWithArtikelKey,
 * adds no behavior, and passes all four constructor arguments unchanged to the base.
 */
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public class StandardArtikelEingabeViewModel : ArtikelEingabeViewModel<Artikel, WarenBuchungArtikelInfoWithArtikelKey>
    {
        public StandardArtikelEingabeViewModel(IBaseViewModelParams parameters, IDateTimeParser dateTimeParser, IMengeParser mengeParser, IUserState userState) : base(parameters, dateTimeParser, mengeParser, userState)
        {
        }
    }
}
