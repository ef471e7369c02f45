/*
 * Keeps each article's default storage assignment (Vorgabe) in the data provider's lists, where
 * each storage place lists its articles in VorgabeArtikel. Each operation runs through DelayedTask
 * with the caller's cancellation token. A change first removes the article from every place, then
 * attaches it to one named place or to every place of a storage area, and reads the result back
 * through GetVorgabeByArtikel. A delete does only the removal.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Vorgabe;
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public class VorgabeplatzService : Service, IVorgabeplatzService
    {
        public VorgabeplatzService(IDataProvider dataProvider, ISettingsData settingsData, ILocalizationProvider localizationProvider)
            : base(dataProvider, settingsData, localizationProvider)
        {
        }

        public Task<Vorgabe> FindVorgabeplatzByArtikel(CancellationToken cancellationToken, int artikelId)
        {
            return DelayedTask(cancellationToken, () => DataProvider.GetVorgabeByArtikel(artikelId));
        }

        public Task<Vorgabe> ChangeVorgabeplatz(CancellationToken cancellationToken, int artikelId, Vorgabe vorgabe)
        {
            return DelayedTask(cancellationToken, () =>
            {
                // The place is looked up first, so an unknown one is reported as not found while
                // the old assignment stays.
                var lagerPlatz = DataProvider.Lagerplaetze.FirstOrDefault(l => l.Name == vorgabe.LagerPlatzName);
                if (!string.IsNullOrEmpty(vorgabe.LagerPlatzName))
                {
                    CheckResult(lagerPlatz);
                }

                foreach (var item in DataProvider.Lagerplaetze)
                {
                    foreach (var art in item.VorgabeArtikel)
                    {
                        if (art.Key == artikelId)
                        {
                            // Assigning a fresh list instead of removing from the one being
                            // enumerated keeps the foreach valid; the bin's other articles stay.
                            item.VorgabeArtikel = item.VorgabeArtikel.Where(a => a.Key != artikelId).ToList();
                        }
                    }
                }

                // First throws when no article has this key, and this runs after the old
                // assignments were already removed.
                var newArt = DataProvider.ArtikelList.First(a => a.Key == artikelId);

                // A place name takes precedence over an area. With name "A1" and area key 5, only
                // A1 gets the article. With an empty name and area key 5, every place in area 5
                // gets it. With an empty name and a null area or key 0, the article is left with
                // no default place.
                if (!string.IsNullOrEmpty(vorgabe.LagerPlatzName))
                {
                    lagerPlatz.VorgabeArtikel.Add(newArt);
                }
                else if (vorgabe.LagerBereich != null && vorgabe.LagerBereich.Key != 0)
                {
                    // First throws if no storage area has the given key.
                    foreach (var item in DataProvider.WarenLagerBereiche.First(w => w.Key == vorgabe.LagerBereich.Key).LagerPlaetze)
                    {
                        item.VorgabeArtikel.Add(newArt);
                    }
                }

                // The answer is rebuilt from the lists just changed, so it shows the assignment as
                // stored.
                return DataProvider.GetVorgabeByArtikel(artikelId);
            });
        }

        public Task<bool> DeleteVorgabeplatz(CancellationToken cancellationToken, int artikelId)
        {
            return DelayedTask(cancellationToken, () =>
            {
                foreach (var item in DataProvider.Lagerplaetze)
                {
                    foreach (var art in item.VorgabeArtikel)
                    {
                        if (art.Key == artikelId)
                        {
                            item.VorgabeArtikel = item.VorgabeArtikel.Where(a => a.Key != artikelId).ToList();
                        }
                    }
                }

                // The result is true whether or not the article was assigned anywhere.
                return true;
            });
        }
    }
}
