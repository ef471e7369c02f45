/*
 * Groups article-on-place rows into one parent per article. The parent holds each row as a child
 * batch entry and sums their quantities. Each child is a copy made through AssignValuesFrom. The
 * parent's quantities start at 0 and grow only as AddMhdCharge adds children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelAufPlatzMitMhdChargen : ArtikelAufWarenLagerPlatzItem
    {
        #region Init

        public ArtikelAufPlatzMitMhdChargen()
        {
            MhdChargen = new List<ArtikelAufPlatzMitMhdChargen>();
        }

        #endregion Init

        #region Properties

        public List<ArtikelAufPlatzMitMhdChargen> MhdChargen { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Appends the child and adds its MengeAktuell and MengeAufPickliste to this entry's
        /// totals. It sends no change notification itself.
        /// </summary>
        public void AddMhdCharge(ArtikelAufPlatzMitMhdChargen mhdCharge)
        {
            MhdChargen.Add(mhdCharge);

            MengeAktuell += mhdCharge.MengeAktuell;
            MengeAufPickliste += mhdCharge.MengeAufPickliste;
        }

        public void AddMhdChargen(List<ArtikelAufPlatzMitMhdChargen> mhdChargen)
        {
            foreach (var mhdCharge in mhdChargen)
            {
                AddMhdCharge(mhdCharge);
            }
            // Sends one notification for the whole batch, after all quantities have been summed.
            OnPropertyChanged(nameof(MhdChargen));
        }

        /// <summary>
        /// Returns an empty list for null input. Rows join an existing group by Key. When the
        /// target type is exactly ArtikelAufNachschubliste, they must also match on
        /// WarenLagerPlatzKey, so the same article on two places gives two groups.
        /// </summary>
        public static List<TGroupArtikelTo> GroupArtikelMitMhdChargeInfos<TGroupArtikelTo, TGroupArtikelFrom>(List<TGroupArtikelFrom> artikelAufPlatzList)
            where TGroupArtikelTo : ArtikelAufPlatzMitMhdChargen, new()
            where TGroupArtikelFrom : ArtikelAufWarenLagerPlatzItem
        {
            var groupList = new List<TGroupArtikelTo>();

            if (artikelAufPlatzList == null)
                return groupList;

            foreach (var artikelAufPlatz in artikelAufPlatzList)
            {
                // The List<T> type test is true only when TGroupArtikelTo is
                // ArtikelAufNachschubliste itself, because a list of a subclass is not a
                // List<ArtikelAufNachschubliste>.
                if (artikelAufPlatz is ArtikelAufNachschubliste artikelAufNachschubList && groupList is List<ArtikelAufNachschubliste> groupNachschubList)
                {
                    var group = groupNachschubList.FirstOrDefault(a =>
                            a.Key.Equals(artikelAufNachschubList.Key) &&
                            a.WarenLagerPlatzKey.Equals(artikelAufNachschubList.WarenLagerPlatzKey))
                        as TGroupArtikelTo;
                    if (group == null)
                    {
                        group = new TGroupArtikelTo();
                        group.AssignValuesFrom(artikelAufPlatz);
                        // The totals are zeroed so that they come only from AddMhdCharge;
                        // otherwise the first row's quantity would be counted twice.
                        group.MengeAktuell = 0;
                        group.MengeAufPickliste = 0;
                        groupList.Add(group);
                    }
                    else
                    {
                        // A second row makes the group mixed, so its single batch number and date
                        // are cleared. Example: rows of key 5 with MengeAktuell 3 and 4 give one
                        // group with MengeAktuell 7, ChargeNummer null, Mhd MinValue and two
                        // children.
                        group.ChargeNummer = null;
                        group.Mhd = DateTime.MinValue;
                    }

                    var mhdCharge = new TGroupArtikelTo();
                    mhdCharge.AssignValuesFrom(artikelAufPlatz);
                    group.AddMhdCharge(mhdCharge);
                }
                else
                {
                    // Grouping in this branch is by Key alone.
                    var group = groupList.FirstOrDefault(a => a.Key.Equals(artikelAufPlatz.Key));
                    if (group == null)
                    {
                        group = new TGroupArtikelTo();
                        group.AssignValuesFrom(artikelAufPlatz);
                        group.MengeAktuell = 0;
                        group.MengeAufPickliste = 0;
                        groupList.Add(group);
                    }
                    else
                    {
                        group.ChargeNummer = null;
                        group.Mhd = DateTime.MinValue;
                    }

                    var mhdCharge = new TGroupArtikelTo();
                    mhdCharge.AssignValuesFrom(artikelAufPlatz);
                    group.AddMhdCharge(mhdCharge);
                }
            }
            return groupList;
        }

        #endregion Methods
    }
}
