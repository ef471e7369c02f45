using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Result
{
    /// <summary>
    /// Result of a stock-in booking, with the booked total, the target place and the errors per
    /// article.
    /// </summary>
    public class EinlagerungResult
    {
        /// <summary> Gets or sets the menge that was successfully booked. </summary>
        public double ErfolgreichGebuchteMenge { get; set; }

        /// <summary> Gets or sets the warenLagerPlatzKey. </summary>
        public int WarenLagerPlatzKey { get; set; }

        /// <summary> Gets or sets the warenLagerPlatzName. </summary>
        public string WarenLagerPlatzName { get; set; }

        /// <summary> Gets or sets the list of errors assigned to the items. </summary>
        public List<ArtikelError> FehlerBeiArtikelEingabe { get; set; }

        /// <summary>
        /// Gets or sets the list of items that where successfully booked and 
        /// could not be combined with other items in the database.
        /// </summary>
        public List<EinlagerungSuccesfull> ErfolgreichGebucht { get; set; }

        /// <summary>
        /// Copies by reference: both results then share the same error and success lists.
        /// </summary>
        public virtual void AssignValuesFrom(
            EinlagerungResult other)
        {
            ErfolgreichGebuchteMenge = other.ErfolgreichGebuchteMenge;
            WarenLagerPlatzKey = other.WarenLagerPlatzKey;
            WarenLagerPlatzName = other.WarenLagerPlatzName;
            FehlerBeiArtikelEingabe = other.FehlerBeiArtikelEingabe;
            ErfolgreichGebucht = other.ErfolgreichGebucht;
        }
    }
}
