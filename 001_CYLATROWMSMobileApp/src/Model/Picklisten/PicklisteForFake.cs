/*
 * Pick list held in memory that also keeps its positions, template and cart. Positionen is created
 * on first read, so its getter never returns null, even after null has been assigned.
 */
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Picklisten
{
    public class PicklisteForFake : Pickliste
    {
        private List<PicklistenPositionForFake> positionen;

        public List<PicklistenPositionForFake> Positionen
        {
            get => positionen ?? (positionen = new List<PicklistenPositionForFake>());
            set => positionen = value;
        }

        public PicklistenVorlageForFake Vorlage { get; set; }

        public KommissionierwagenForFake Kommissionierwagen { get; set; }
    }
}
