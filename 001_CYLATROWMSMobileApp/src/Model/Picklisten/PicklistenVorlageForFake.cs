/*
 * Template held in memory that adds storage areas, QuickSlot and EinArtikelPickliste.
 * LagerBereiche is created on first read, so its getter never returns null.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class PicklistenVorlageForFake : PicklistenVorlage
    {
        private List<WarenLagerBereichForFake> lagerBereiche;

        public List<WarenLagerBereichForFake> LagerBereiche
        {
            get => lagerBereiche ?? (lagerBereiche = new List<WarenLagerBereichForFake>());
            set => lagerBereiche = value;
        }

        public int QuickSlot { get; set; }

        public int EinArtikelPickliste { get; set; }
    }
}
