/*
 * Holds the state of one box-filling session and sends finished boxes to the service. Callers set
 * BoxenFuellenArtikelInfo and BoxenFuellenDaten, then call FuelleBoxFinished. That method copies
 * the article info and the pick-list key onto the shared FuelleBoxServiceRequest and refreshes it.
 * On success, the handler plays a sound, clears the article info and stores the request's Result
 * as the new BoxenFuellenDaten, which raises OnBoxenFuellenDataChanged when the result is
 * non-null. The two Find methods search the loaded positions for a scanned or booked article.
 */
using CYLATRO.WMS.MobileApp.Annotations;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen;
using CYLATRO.WMS.MobileApp.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Domain.BoxenFuellen
{
  public sealed class BoxenFuellen : DomainModel, IBoxenFuellen, ILoadedArtikelContainer<Artikel>
  {
    private readonly ILocalizationProvider localizationProvider;
    private readonly ISoundPlayService soundPlayService;
    private BoxenFuellenArtikelInfo boxenFuellenArtikelInfo;
    private BoxenFuellenDaten boxenFuellenDaten;

    public BoxenFuellen([NotNull] ILocalizationProvider localizationProvider,
                        [NotNull] IFuelleBoxServiceRequest fuelleBoxServiceRequest,
                        [NotNull] ISoundPlayService soundPlayService)
    {
      this.FuelleBoxServiceRequest = fuelleBoxServiceRequest ?? throw new ArgumentNullException(nameof(fuelleBoxServiceRequest));
      this.localizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
      this.soundPlayService = soundPlayService ?? throw new ArgumentNullException(nameof(soundPlayService));

      // This stays subscribed for the object's lifetime and is detached again in Dispose(true), so
      // the request no longer calls into a disposed instance.
      this.FuelleBoxServiceRequest.OnSucceeded += this.FuelleBoxServiceRequest_OnSucceeded;
    }

    /// <inheritdoc/>
    public IFuelleBoxServiceRequest FuelleBoxServiceRequest { get; }

    /// <summary>
    /// Represents the boxes to be filled in a picking order.
    /// </summary>
    public BoxenFuellenDaten? BoxenFuellenDaten
    {
      get => this.boxenFuellenDaten;
      set
      {
        // Set runs before the event, so handlers already read the new value. Assigning null stores
        // it without notifying anyone.
        this.Set(ref this.boxenFuellenDaten, value);

        // Ereignis nur auslösen, wenn die Eigenschaft nicht Null ist.
        if (value != null)
        {
          this.OnBoxenFuellenDataChanged?.Invoke();
        }
      }
    }

    public event Action? OnBoxenFuellenDataChanged;

    public BoxenFuellenArtikelInfo? BoxenFuellenArtikelInfo
    {
      get => this.boxenFuellenArtikelInfo;
      set => this.Set(ref this.boxenFuellenArtikelInfo, value);
    }

    /// <summary>
    /// The request gets the current article info and pick-list key before Refresh runs it. The
    /// outcome arrives through FuelleBoxServiceRequest_OnSucceeded.
    /// </summary>
    public void FuelleBoxFinished()
    {
      this.FuelleBoxServiceRequest.ArtikelInfo = this.BoxenFuellenArtikelInfo;
      this.FuelleBoxServiceRequest.PicklistenId = this.BoxenFuellenDaten.PicklisteKey;

      this.FuelleBoxServiceRequest.Refresh();
    }

    /// <summary>
    /// Compares artikelNummer case-insensitively with the storage entries of positions that still
    /// have quantity on the pick cart (MengePickwagen &gt; 0). It builds one BoxenFuellenItem per
    /// match, carrying the matched factor. A null number returns an empty list.
    /// </summary>
    public List<Artikel>? FindArtikelInLoadedLists(string artikelNummer)
    {
      List<Artikel> loadedArtikel = new();
      if(artikelNummer == null)
      {
        return loadedArtikel;
      }

      var artikelInfos = this.BoxenFuellenDaten.Positionen.Where(p => p.MengePickwagen > 0);
      foreach (BoxenFuellenPosition position in artikelInfos)
      {
        foreach (ArtikelSpeicherMitFaktor speicher in position.ArtikelSpeicherList.Where(speicher => speicher.Nummer.ToLower() == artikelNummer.ToLower()))
        {
          // A match is skipped when an earlier item already has this position's article key and an
          // equal factor, compared with MengenUtils.IsMengeEqualTo. For example, matches with
          // factor 1, then 12, then 1 again for the same article yield two items.
          if (!loadedArtikel.Any(a=> a.Key == position.Artikel.Key && MengenUtils.IsMengeEqualTo(a.Faktor, speicher.Faktor)))
          {
            BoxenFuellenItem fuellenItem = BoxenFuellenItem.FromBoxenFuellenPosition(position);
            fuellenItem.Faktor = speicher.Faktor;
            loadedArtikel.Add(fuellenItem);
          }
        }
      }

      return loadedArtikel;
    }

    /// <summary>
    /// Returns the first position of the same article whose pick-cart quantity covers the requested
    /// Menge and whose Charge and Mhd match exactly. For example, a request for Menge 5 is not
    /// served by a position holding 3. Returns null when no position fits.
    /// </summary>
    public BoxenFuellenItem? FindBoxenFuellenItem(WarenBuchungArtikelInfoWithArtikelKey artikelInfo)
    {
      BoxenFuellenPosition? position = this.BoxenFuellenDaten.Positionen.FirstOrDefault(p => p.Artikel.Key == artikelInfo.Key
                                                                                             && p.MengePickwagen >= artikelInfo.Menge
                                                                                             && p.Charge == artikelInfo.Charge
                                                                                             && p.Mhd == artikelInfo.Mhd);
      if (position == null)
      {
          return null;
      }
      return BoxenFuellenItem.FromBoxenFuellenPosition(position);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        this.FuelleBoxServiceRequest.OnSucceeded -= this.FuelleBoxServiceRequest_OnSucceeded;
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// The article info is cleared before the data is stored, so handlers of
    /// OnBoxenFuellenDataChanged already see no article info.
    /// </summary>
    private void FuelleBoxServiceRequest_OnSucceeded()
    {
      this.soundPlayService.PlaySound(SoundPlaySound.Success);
      this.BoxenFuellenArtikelInfo = null;
      this.BoxenFuellenDaten = this.FuelleBoxServiceRequest.Result;
    }
  }
}
