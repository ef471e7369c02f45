/*
 * Combines the goods-receipt, domain-model and article-list contracts for a free goods receipt,
 * exposing the supplier order read-only by key and number.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Domain.Wareneingang;
using System;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.Domain.FreierWareneingang
{
    public interface IFreierWareneingang : IBaseWareneingang, IDomainModel, INotifyPropertyChanged, IArtikelListDomain<Artikel, WarenBuchungArtikelInfoEinlagerung>
    {
        int LieferantBestellungKey { get; }
        string LieferantBestellungNr { get; }
        /// <summary>
        /// The flow steps are settable Action properties, not events, so each holds one handler,
        /// and a later assignment replaces the earlier one.
        /// </summary>
        Action Complete { get; set; }
        Action CompleteAndStayPartially { get; set; }
        Action Continue { get; set; }
        Action NavigateBackToSelectLieferant { get; set; }
        void ResetLieferantBestellung();
    }
}
