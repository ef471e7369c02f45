/*
 * Declares stocktaking (Inventur) on one storage place at a time. It covers selecting the place by
 * name, listing and adding counted articles, saving counts, and marking the place empty or the
 * inventory counted. Events report a line's quantity change, changes in the remaining places and
 * the end of a count, beside a settable AllChangesSaved flag.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.Inventur;
using System;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.Domain.Inventur
{
    public interface IInventurDomain : IDomainModel, INotifyPropertyChanged
    {
        event Action<double, InventurWarenBuchungArtikel> OnMengeOfArtikelChanged;
        event Action OnVerbliebenePlaetzeChanged;
        event Action<bool> OnCountArtikelDone;
        ISaveArtikelServiceRequest SaveArtikelServiceRequest { get; }

        /// <summary>
        /// Qualified as Model.Inventur.Inventur because a bare Inventur here would resolve to the
        /// enclosing namespace before the imported type.
        /// </summary>
        Model.Inventur.Inventur Inventur { get; set; }
        WarenLagerPlatz LagerPlatz { get; }
        ILoadedArtikelContainer<Artikel> LoadedArtikelContainer { get; }
        ObservableRangeCollection<InventurWarenBuchungArtikel> ArtikelList { get; }
        InventurWarenBuchungArtikel SelectedArtikel { get; set; }
        /// <summary>
        /// The counted amount is settable, while SollMengeAufPlatz is read-only.
        /// </summary>
        double CountedArtikel { get; set; }
        double SollMengeAufPlatz { get; }
        bool AllChangesSaved { get; set; }
        void SelectLagerPlatz(string lagerPlatzName);
        void AddArtikel(InventurWarenBuchungArtikel buchungArtikel);
        void DeleteSelectedArtikel();
        /// <summary>
        /// Takes a done flag, matching the bool that OnCountArtikelDone carries.
        /// </summary>
        void SaveArtikel(bool done);
        void CurrentLagerPlatzEmpty();
        void SetInventurGezaehlt();
    }
}
