using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;

namespace CYLATRO.WMS.MobileApp.Model.WarenLagerBereich
{
    /// <summary>
    /// Zone of the demo warehouse with its type and places; the place list is created on first
    /// read, so it is never null when read.
    /// </summary>
    public class WarenLagerBereichForFake : WarenLagerBereich
    {
        #region Properties

        private List<WarenLagerPlatzForFake> lagerPlaetze;

        public WarenLagerBereichTyp Typ { get; set; }

        public List<WarenLagerPlatzForFake> LagerPlaetze
        {
            get => lagerPlaetze ?? (lagerPlaetze = new List<WarenLagerPlatzForFake>());
            set => lagerPlaetze = value;
        }

        #endregion Properties
    }
}
