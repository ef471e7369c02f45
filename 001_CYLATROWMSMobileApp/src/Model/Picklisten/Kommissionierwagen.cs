/*
 * Describes a picking cart by name and by counts of free and occupied boxes. The in-memory
 * subclass keeps the boxes in a list. It recomputes both counts whenever a box is added or an
 * article is put into a box, and it hands out boxes to orders on demand. A box whose BestellungKey
 * is 0 counts as not yet assigned to any order.
 */
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using CYLATRO.WMS.MobileApp.Model.BoxPlatz;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using System.Collections.Generic;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class Kommissionierwagen : KeyObject
    {
        public string Name { get; set; }

        public int FreieBoxen { get; set; }

        public int BelegteBoxen { get; set; }
    }

    public class KommissionierwagenForFake : Kommissionierwagen
    {
        public List<WarenLagerPlatzForFake> Boxen { get; } =
            new List<WarenLagerPlatzForFake>();

        public void AddBox(WarenLagerPlatzForFake box)
        {
            Boxen.Add(box);
            UpdateBoxValues();
        }

        /// <summary>
        /// Counts a box as occupied when its Artikel list has at least one entry and as free
        /// otherwise. For example, boxes holding 2, 0 and 1 articles give BelegteBoxen 2 and
        /// FreieBoxen 1.
        /// </summary>
        public void UpdateBoxValues()
        {
            int belegteBoxen = 0;
            int freieBoxen = 0;

            foreach (var box in Boxen)
            {
                if (box.Artikel.Any())
                {
                    ++belegteBoxen;
                }
                else
                {
                    ++freieBoxen;
                }
            }

            BelegteBoxen = belegteBoxen;
            FreieBoxen = freieBoxen;
        }

        /// <summary>
        /// Returns the box already tied to the order's key. Otherwise it claims the first box with
        /// key 0 by setting the order key, the BestellungZugewiesen status and the order's quantity
        /// as the target. When neither kind of box exists, it returns null.
        /// </summary>
        public WarenLagerPlatzForFake GetBoxForBestellung(
            BestellungForFake bestellung)
        {
            var bestellungKey = bestellung.Key;
            var result =
                Boxen.FirstOrDefault(b => b.BestellungKey == bestellungKey);

            if (result == null)
            {
                result = Boxen.FirstOrDefault(b => b.BestellungKey == 0);

                if (result != null)
                {
                    result.BestellungKey = bestellungKey;
                    result.BoxPlatzStatus = BoxPlatzStatus.BestellungZugewiesen;
                    result.SollMengeInBox = bestellung.GetMenge();
                }
            }
            return result;
        }

        public void PutInBox(int boxKey,
            ArtikelAufWarenLagerPlatzItemForFake artikel)
        {
            // First throws InvalidOperationException when no box has the given key. The counts are
            // refreshed after every successful add.
            Boxen.First(b => b.Key == boxKey).Artikel.Add(artikel);
            UpdateBoxValues();
        }
    }
}
