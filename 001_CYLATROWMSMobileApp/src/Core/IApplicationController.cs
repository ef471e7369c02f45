using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.ViewModel;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.Core
{
    /// <summary>
    /// Application lifecycle, navigation entry points and platform input for the client.
    /// </summary>
    public interface IApplicationController
    {
        MenuViewModel MenuViewModel { get; }

        /// <summary>
        /// Start, Sleep, Resume and Stop follow the platform application lifecycle.
        /// </summary>
        void Start();

        void Sleep();

        void Resume();

        void Stop();

        void NavigateToStartup();

        void NavigateToDashboard();

        void NavigateToWareneingang();

        void NavigateToFreierWareneingang();

        void NavigateToPlusbuchung();

        void NavigateToMinusbuchung();

        void NavigateToSammelkommissionierung();

        void NavigateToArtikelzustand();

        /// <summary>
        /// Navigiert eine Seite zurück sofern möglich
        /// </summary>
        /// <returns><c>true</c> if eine Seite zurück navigiert wurde, <c>false</c> sonst <see cref="HandleGoBackRequest"/>.</returns>
        bool HandleGoBackRequest();

        /// <summary>
        /// Wird vom OS bei einem Hard- oder Soft-Backbuttonpress ausgeführt
        /// </summary>
        /// <returns><c>true</c> if a go back action has been performed, <c>false</c> sonst <see cref="HandleBackButtonPressed"/></returns>
        bool HandleBackButtonPressed();

        void NavigateToBoxenFuellen();

        void NavigateToSettings();

        void NavigateToInformationenStartPage();

        /// <summary>
        /// The Show methods open information pages for the domain object passed.
        /// </summary>
        void ShowArtikelInformationen(Artikel artikel);

        void ShowLagerPlatzInformationen(WarenLagerPlatz lagerPlatz);

        void ShowImageInformationen(Image image);

        void ShowArtikelImage(Artikel artikel);

        void ShowBoxPlatzInformationen(BoxPlatz platz);

        /// <summary>
        /// Wird von der Platform aufgerufen, wenn ein Scanner Barcode empfangen wird
        /// </summary>
        /// <param name="input">Barcode</param>
        void HandleBluetoothInput(string input);

        /// <summary>
        /// Each NavigateTo method opens one warehouse process.
        /// </summary>
        void NavigateToRollendeKommissionierung();

        void NavigateToInventur();

        void NavigateToUmlagerung();

        void NavigateToEinlagerung();

        void NavigateToSammelUmlagerung();

        void NavigateToNachschub();

        /// <summary>
        /// Gibt den Title für den vorherigen Stack
        /// </summary>
        /// <returns>The prev title or default.</returns>
        string GetPrevTitleOrDefault();
    }
}
