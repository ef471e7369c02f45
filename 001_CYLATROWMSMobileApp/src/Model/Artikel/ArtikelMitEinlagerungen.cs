/*
 * Groups warehoused article rows into one article per key. Each article carries a list of
 * place-and-quantity entries and their summed quantity. GroupArtikelMitEinlagerungen builds the
 * groups, and AddEinlagerungsInfo keeps MengeAktuell equal to the sum of the entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelMitEinlagerungen : Artikel
    {
        #region Init

        public ArtikelMitEinlagerungen()
        {
            EinlagerungInfos = new List<ArtikelEinlagerungInfo>();
        }

        #endregion Init

        #region Properties

        public List<ArtikelEinlagerungInfo> EinlagerungInfos { get; }

        public double MengeAktuell { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Appends the entry and adds its quantity to MengeAktuell, without sending a change
        /// notification.
        /// </summary>
        public void AddEinlagerungsInfo(ArtikelEinlagerungInfo einlagerungsInfo)
        {
            EinlagerungInfos.Add(einlagerungsInfo);

            MengeAktuell += einlagerungsInfo.MengeAktuell;
        }

        public void AddEinlagerungsInfos(List<ArtikelEinlagerungInfo> einlagerungsInfos)
        {
            foreach (var einlagerungsInfo in einlagerungsInfos)
            {
                AddEinlagerungsInfo(einlagerungsInfo);
            }
            // Sends one notification after the whole batch has been added.
            OnPropertyChanged("EinlagerungInfos");
        }

        /// <summary>
        /// Returns an empty list for null input. The first row with a key supplies the article
        /// data, and every row, the first included, becomes one entry. Example: key 7 with 2 at
        /// place A and 5 at place B gives one article with two entries and MengeAktuell 7.
        /// </summary>
        public static List<ArtikelMitEinlagerungen> GroupArtikelMitEinlagerungen(List<ArtikelWarehoused> warehoused)
        {
            var groupList = new List<ArtikelMitEinlagerungen>();

            if (warehoused == null)
                return groupList;

            foreach (var artikelWarehousedDto in warehoused)
            {
                var artikel = groupList.FirstOrDefault(a => a.Key.Equals(artikelWarehousedDto.Key));

                if (artikel == null)
                {
                    artikel = new ArtikelMitEinlagerungen();
                    // MengeAktuell is not copied here, because the copy covers only Artikel
                    // fields. The total therefore starts at 0 and comes only from the entries.
                    artikel.AssignValuesFrom(artikelWarehousedDto);
                    groupList.Add(artikel);
                }

                var einlagerungsInfo = new ArtikelEinlagerungInfo
                {
                    MengeAktuell = artikelWarehousedDto.MengeAktuell,
                    LagerPlatzName = artikelWarehousedDto.LagerPlatzName
                };

                artikel.AddEinlagerungsInfo(einlagerungsInfo);
            }

            return groupList;
        }

        #endregion Methods
    }

    public class ArtikelEinlagerungInfo
    {
        #region Properties

        public double MengeAktuell { get; set; }
        public string LagerPlatzName { get; set; }

        #endregion Properties
    }
}
