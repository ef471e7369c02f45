namespace CYLATRO.WMS.MobileApp.Model
{
    /// <summary>
    /// A right of the logged-in user; Key holds the value of a <see cref="MobileRechtKey"/>.
    /// </summary>
    public class Berechtigung : KeyObject
    {
        /// <summary>
        /// The rights the app checks. The numbers are the keys the server sends, so keep them.
        /// </summary>
        public enum MobileRechtKey
        {
            InfoDialog = 1,
            Minusbuchung = 2,
            Plusbuchung = 3,
            Umlagerung = 4,
            SammelUmlagerung = 5,
            Nachschub = 6,
            Einlagerung = 7,
            Wareneingang = 8,
            FreierWareneingang = 9,
            Sammelkommissionierung = 10,
            Inventur = 11,
            BoxenFuellen = 12,
            RollendeKommissionierung = 13,
            Artikelzustand = 14,
            EinlagerungKomplettenPlatz = 15,
            InventurOhneReihenfolge = 16,
            SammelkommissionierungFehlbestandAusbuchen = 17,
            SammelkommissionierungMengeNichtReservieren = 18,
            SammelUmlagerungKomplettenPlatz = 19,
            SammelUmlagerungKomplettenWagen = 20,
            RollendeKommissionierungFehlbestandAusbuchen = 21,
            RollendeKommissionierungMengeNichtReservieren = 22,
            SammelUmlagerungLagerStrecke = 23,
            SammelUmlagerungLagerDirekt = 24,
            ManuelleWorkflows = 25,
            SelectPlatzByTouch = 26
        }
    }
}
