using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Service.Requests.Kommissionierung;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.Domain
{
    /// <summary>
    /// Domain model for picking articles from a pick list.
    /// </summary>
    public interface IPickDomain : IDomainModel, INotifyPropertyChanged
    {
        IDeleteWms2LightServiceRequest DeleteWms2LightServiceRequest { get; }

        /// <summary>
        /// Contains info about picklistenInfo
        /// </summary>
        PickDaten PickDaten { get; set; }

        /// <summary>
        /// contains all entered info of an pick vorgang
        /// </summary>
        PickArtikelInfo PickArtikelInfo { get; set; }

        /// <summary>
        /// Creates the Picklist and the Pickproperty
        /// </summary>
        void CreatePickliste();

        /// <summary>
        /// is executed when pick process is finished after artikel is picked
        /// </summary>
        void PickArtikelFinished();

        /// <summary>
        /// is executed when overview about picklist is requested
        /// </summary>
        void OverviewRequested();

        /// <summary>
        /// Deletes the pick list through the injected delete request.
        /// </summary>
        void DeleteWms2Light();
    }
}
