/*
 * Declares the state held by a condition change for an article: the storage place, the article and
 * its booking line, the chosen Zustand and a comment, plus serial number notification. It inherits
 * INotifyPropertyChanged, so bound views can follow the settable properties.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model.Zustand;
using System;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.Domain.Artikelzustand
{
    public interface IArtikelzustandDomain : IDomainModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Paired with SeriennummernEntered, which gives callers a method to signal and listeners
        /// an event to react to.
        /// </summary>
        event Action OnSeriennummernEntered;
        WarenLagerPlatz LagerPlatz { get; set; }
        WarenBuchungArtikel<ArtikelWithZustandAufWarenLagerPlatzItem, WarenBuchungArtikelInfoWithSeriennummer> CurrentWarenBuchung { get; set; }
        ArtikelWithZustandAufWarenLagerPlatzItem CurrentArtikel { get; set; }
        string Comment { get; set; }
        Zustand ArtikelZustand { get; set; }
        void SeriennummernEntered();
    }
}
