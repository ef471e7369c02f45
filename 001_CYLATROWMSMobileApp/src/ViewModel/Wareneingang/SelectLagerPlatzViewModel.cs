/*
 * Handles the goods-receipt step that chooses the storage place for articles of the order or
 * supplier picked earlier. The base class supplies the place lookup, the lists of empty and
 * occupied places and the article entry. This subclass keeps the comment on the shared
 * goods-receipt object and stores the found place there. Each time the page appears, it points
 * article entry and its search requests at the order or supplier key, depending on the
 * goods-receipt mode. It also supplies the goods-receipt version of the article row view model.
 */
using System;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Data.Exceptions;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Wareneingang
{
    public class SelectLagerPlatzViewModel : SelectLagerPlatzForArtikelListViewModel<ArtikelFromBestellung, WarenBuchungArtikelInfoEinlagerung>
    {
        /// <summary>
        /// Holds the request objects for open positions, scoped either by order or by supplier, and
        /// serves as the article entry's loaded-article container.
        /// </summary>
        private readonly ISelectArtikel selectArtikel;
        
        public IWareneingang Wareneingang { get; set; }

        public SelectLagerPlatzViewModel(IPageViewModelParams parameters, ISelectLagerPlatz selectLagerPlatz, ISelectArtikel selectArtikel, IWareneingang wareneingang)
            : base(parameters, selectLagerPlatz, wareneingang)
        {
            this.Wareneingang = wareneingang ?? throw new ArgumentNullException(nameof(wareneingang));
            this.selectArtikel = selectArtikel ?? throw new ArgumentNullException(nameof(selectArtikel));
            Title = LocalizationProvider.Localize("Wareneingang_SelectLagerPlatz_Title");
            Instruction = LocalizationProvider.Localize("Wareneingang_SelectLagerPlatz_Instruction");
            LagerPlatzTitle = LocalizationProvider.Localize("Wareneingang_SelectLagerPlatz_LagerPlatz");
            CommentTitle = LocalizationProvider.Localize("Wareneingang_SelectLagerPlatz_Comment");
            MengeTitle = LocalizationProvider.Localize("Wareneingang_SelectLagerPlatz_Menge");
            SubmitButtonText = LocalizationProvider.Localize("Wareneingang_SelectLagerPlatz_Submit_Button_Title");

            LeerePlaetzeViewModel.Title = LocalizationProvider.Localize("Wareneingang_SelectLagerPlatz_LeerePlaetze");
            BelegtePlaetzeViewModel.Title = LocalizationProvider.Localize("Wareneingang_SelectLagerPlatz_BelegtePlaetze");
        }

        /// <summary>
        /// The comment is not stored in the view model; it is read from and written to the
        /// goods-receipt object.
        /// </summary>
        protected override void SetComment(string value)
        {
            this.Wareneingang.Comment = value;
        }

        protected override string GetComment()
        {
            return this.Wareneingang?.Comment ?? string.Empty;
        }

        /// <summary>
        /// Runs on every appearance, so the requests always use the current order or supplier key.
        /// In Bestellung mode, Wareneingang.Bestellung must be set; otherwise
        /// Wareneingang.Lieferant must be set, because its Key is read without a null check. Both
        /// the plain and the keyword request get the id, but only the keyword request becomes
        /// article entry's search.
        /// </summary>
        protected override void OnAppearing(bool isPushed)
        {
            base.OnAppearing(isPushed);

            this.ArtikelEingabe.LoadedArtikelContainer = this.selectArtikel;

            if (this.Wareneingang.Mode == BestellungOrLieferantDomainMode.Bestellung)
            {
                this.selectArtikel.OffenePositionenDerBestellung.BestellungId = this.Wareneingang.Bestellung.Key;
                this.selectArtikel.OffenePositionenDerBestellungMitKeyword.BestellungId = this.Wareneingang.Bestellung.Key;
                this.ArtikelEingabe.FindArtikelServiceRequest = this.selectArtikel.OffenePositionenDerBestellungMitKeyword;
            }
            else
            {
                this.selectArtikel.OffenePositionenDesLieferanten.LieferantId = this.Wareneingang.Lieferant.Key;
                this.selectArtikel.OffenePositionenDesLieferantenMitKeyword.LieferantId = this.Wareneingang.Lieferant.Key;
                this.ArtikelEingabe.FindArtikelServiceRequest = this.selectArtikel.OffenePositionenDesLieferantenMitKeyword;
            }
        }

        /// <summary>
        /// Stores the lookup result as the goods-receipt place once the base class reports success.
        /// </summary>
        protected override void LagerPlatz_OnSucceeded()
        {
            this.Wareneingang.LagerPlatz = this.LagerPlatzServiceRequest.Result;
        }

        protected override void LagerPlatz_OnThrewException(System.Exception e)
        {
            // This is an exact type comparison: only NotFoundException itself produces the
            // localized message, and everything else goes to the general handler.
            if (e.GetType() == typeof(NotFoundException))
            {
                string args = LocalizationProvider.Localize("Wareneingang_SelectLagerPlatz_LagerPlatzNotFound");
                TextBroadcastService.Broadcast(TextBroadcastType.Error, args);
            }
            else
            {
                ExceptionHandler.HandleException(e);
            }
        }

        /// <summary>
        /// Factory hook through which the base class builds each article row, so rows show the
        /// remaining-quantity text defined in this namespace's view model.
        /// </summary>
        protected override WarenBuchungArtikelViewModel<ArtikelFromBestellung, WarenBuchungArtikelInfoEinlagerung> CreateArtikelViewModel(WarenBuchungArtikel<ArtikelFromBestellung, WarenBuchungArtikelInfoEinlagerung> warenBuchungArtikel)
        {
            return CreateViewModel<WarenBuchungArtikelViewModel>(warenBuchungArtikel);
        }
    }
}
