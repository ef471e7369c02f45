/*
 * Details for picking: the orders as PickBestellung entries and the article details.
 */
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class PickDetails : ObservableObject
    {
        public List<PickBestellung> Bestellungen { get; set; }

        public List<Artikel.ArtikelDetail> ArtikelDetails { get; set; }
    }
}
