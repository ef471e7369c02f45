using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Lieferant;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using System;

namespace CYLATRO.WMS.MobileApp.Domain.Wareneingang
{
    /// <summary>
    /// Basisklasse für Wareneingangserfassung
    /// </summary>
    public abstract class BaseWareineingang<TArtikel, TArtikelInfo> : ArtikelListDomain<TArtikel, TArtikelInfo>, IBaseWareneingang
        where TArtikel : Artikel where TArtikelInfo : WarenBuchungArtikelInfoWithArtikelKey, new()
    {
        private WarenLagerPlatz lagerPlatz;
        private string comment;
        private string lieferschein;
        private Model.WarenBuchung.Einlagerung currentEinlagerung;

        protected abstract void PerformEinlagerung();

        protected BaseWareineingang(ILocalizationProvider localizationProvider) : base(localizationProvider)
        {

        }
        /// <summary>
        /// Zielplatz Angabe für den Datenbankplatz in den die Einlagerung geht.
        /// </summary>
        public WarenLagerPlatz LagerPlatz
        {
            get => lagerPlatz;

            set
            {
                // The value is stored first, so PerformEinlagerung sees the new location.
                Set(ref lagerPlatz, value);
                // Setting null only clears the location and starts no storing; assigning the same
                // location again stores again, as a retry after a refused booking does.
                if (value != null) { PerformEinlagerung(); };
                
            }
        }


        /// <summary>
        /// Angabe des Lieferanten in der Eingangserfassung.
        /// </summary>
        public Lieferant Lieferant { get; set; }

        /// <summary>
        /// Die Lieferscheinnummer als Textangabe
        /// </summary>
        public string Lieferschein
        {
            get => lieferschein;
            set
            {
                Set(ref lieferschein, value);
            }
        }

        /// <summary>
        /// Kommentar als Textangabe
        /// </summary>
        public string Comment
        {
            get => comment;
            set { Set(ref comment, value); }
        }

        /// <summary>
        /// Zuletzt gewählte Einlagerung, für den Fall, dass eine Korrektur in der Historie nötig wird.
        /// </summary>
        public Model.WarenBuchung.Einlagerung CurrentEinlagerung
        {
            get => currentEinlagerung;
            set { Set(ref currentEinlagerung, value); }
        }


        /// <summary>
        /// Event um dem Nutzer die Eingabe des Einkaufswerts zu ermöglichen.
        /// </summary>
        public Action<Action> OnEnterEinkaufswert { get; set; }

        /// <summary>
        /// Event, wenn ein Einkaufswert eingegeben wurde.
        /// </summary>
        public Action<double> OnEinkaufswertEnterd { get; set; }

        /// <summary>
        /// Event, um das Einstellen des Einkaufswert seitens des Nutzers zu informieren.
        /// </summary>
        public void EnterEinkaufswert(double einkaufswert)
        {
            // Forwards the value unchecked; zero or negative amounts are passed on unchanged.
            OnEinkaufswertEnterd?.Invoke(einkaufswert);
        }
    }
}
