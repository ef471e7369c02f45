using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.Service.Requests.BoxenFuellen;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.Domain.BoxenFuellen
{
    /// <summary>
    /// Domain model for filling boxes; also acts as the container for loaded articles.
    /// </summary>
    public interface IBoxenFuellen : IDomainModel, INotifyPropertyChanged, ILoadedArtikelContainer<Artikel>
    {
        /// <summary>
        /// Contains info about picklistenInfo
        /// </summary>
        BoxenFuellenDaten BoxenFuellenDaten { get; set; }

        /// <summary>
        /// contains all entered info of an pick vorgang
        /// </summary>
        BoxenFuellenArtikelInfo BoxenFuellenArtikelInfo { get; set; }

        /// <summary>
        /// Request used to book each box filling.
        /// </summary>
        IFuelleBoxServiceRequest FuelleBoxServiceRequest { get; }

        /// <summary>
        /// is executed when pick process is finished after artikel is boxenFuellen
        /// </summary>
        void FuelleBoxFinished();

        /// <summary>
        /// Finds the box-filling item that matches the entered article.
        /// </summary>
        BoxenFuellenItem FindBoxenFuellenItem(WarenBuchungArtikelInfoWithArtikelKey artikelInfo);
    }
}
