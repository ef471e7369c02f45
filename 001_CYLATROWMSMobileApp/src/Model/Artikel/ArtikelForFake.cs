/*
 * Adds a condition and a list of serial numbers to an article. The inherited AssignValuesFrom
 * copies neither of them.
 */
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.Zustand;
using Newtonsoft.Json;

namespace CYLATRO.WMS.MobileApp.Model.Artikel
{
    public class ArtikelForFake : Artikel
    {
        #region Properties

        public Zustand.Zustand ZustandId { get; set; }

        public List<string> Seriennummern { get; set; }

        #endregion Properties
    }
}
