/*
 * Defines the string keys that identify pages, grouped by workflow in nested static classes.
 * Because every member is const, each value is fixed at compile time and copied into the code that
 * uses it, so changing a value means rebuilding every assembly that references it. Most values
 * come from nameof, so renaming a member or its nested class changes the key text itself. All
 * values in this class are distinct from one another.
 */
namespace CYLATRO.WMS.MobileApp.Core
{
    /// <summary>
    /// Provides constants to identify individual pages.
    /// </summary>
    public static class PageKeys
    {
        /// <summary>
        /// Top-level keys carry no prefix, so this value is the bare text "Dashboard".
        /// </summary>
        public const string Dashboard = nameof(Dashboard);
        public const string SelectDashboardWidgetPosition = nameof(SelectDashboardWidgetPosition);
        /// <summary>
        /// The value is exactly "Workflowpage", lower-case p included, because nameof copies the
        /// identifier as written.
        /// </summary>
        public const string Workflowpage = nameof(Workflowpage);

        /// <summary>
        /// Every key in a nested class is its class name, a dot, then its own member name;
        /// SelectLagerPlatz here becomes "Artikelzustand.SelectLagerPlatz". The prefix keeps
        /// same-named members apart, so "Artikelzustand.SelectArtikel" and
        /// "Einlagerung.SelectArtikel" are different keys.
        /// </summary>
        public static class Artikelzustand
        {
            public const string SelectLagerPlatz = nameof(Artikelzustand) + "." + nameof(SelectLagerPlatz);
            public const string SelectArtikel = nameof(Artikelzustand) + "." + nameof(SelectArtikel);
            public const string SelectZustand = nameof(Artikelzustand) + "." + nameof(SelectZustand);
            public const string EnterSeriennummern = nameof(Artikelzustand) + "." + nameof(EnterSeriennummern);
        }

        /// <summary>
        /// Shares the member name SelectPickliste with Sammelkommissionierung; the prefixes give
        /// "BoxenFuellen.SelectPickliste" and "Sammelkommissionierung.SelectPickliste".
        /// </summary>
        public static class BoxenFuellen
        {
            public const string SelectPickliste = nameof(BoxenFuellen) + "." + nameof(SelectPickliste);
            public const string FillBoxes = nameof(BoxenFuellen) + "." + nameof(FillBoxes);
        }

        public static class Einlagerung
        {
            public const string SelectWarenEingangsPlatz = nameof(Einlagerung) + "." + nameof(SelectWarenEingangsPlatz);
            public const string SelectArtikel = nameof(Einlagerung) + "." + nameof(SelectArtikel);
            /// <summary>
            /// This key and the next differ only after "SelectZielLagerPlatzFor", giving
            /// "Einlagerung.SelectZielLagerPlatzForArtikelList" and
            /// "Einlagerung.SelectZielLagerPlatzForKomplettenPlatz"; SammelUmlagerung declares the
            /// same names under its own prefix.
            /// </summary>
            public const string SelectZielLagerPlatzForArtikelList = nameof(Einlagerung) + "." + nameof(SelectZielLagerPlatzForArtikelList);
            public const string SelectZielLagerPlatzForKomplettenPlatz = nameof(Einlagerung) + "." + nameof(SelectZielLagerPlatzForKomplettenPlatz);
        }

        public static class FreierWareneingang
        {
            public const string SelectLieferant = nameof(FreierWareneingang) + "." + nameof(SelectLieferant);
            public const string SelectArtikel = nameof(FreierWareneingang) + "." + nameof(SelectArtikel);
        }

        public static class Info
        {
            public const string Search = nameof(Info) + "." + nameof(Search);
            public const string Artikel = nameof(Info) + "." + nameof(Artikel);
            public const string LagerPlatz = nameof(Info) + "." + nameof(LagerPlatz);
            public const string BoxPlatz = nameof(Info) + "." + nameof(BoxPlatz);
            /// <summary>
            /// Image and ArtikelImage are separate keys, "Info.Image" and "Info.ArtikelImage".
            /// </summary>
            public const string Image = nameof(Info) + "." + nameof(Image);
            public const string ArtikelImage = nameof(Info) + "." + nameof(ArtikelImage);
            public const string ChangeArtikelDetail = nameof(Info) + "." + nameof(ChangeArtikelDetail);
        }

        public static class Inventur
        {
            public const string SelectInventur = nameof(Inventur) + "." + nameof(SelectInventur);
            public const string SelectLagerPlatz = nameof(Inventur) + "." + nameof(SelectLagerPlatz);
            public const string CountArtikel = nameof(Inventur) + "." + nameof(CountArtikel);
        }

        /// <summary>
        /// Minusbuchung and Plusbuchung declare the same two member names in opposite order;
        /// declaration order has no effect on the values.
        /// </summary>
        public static class Minusbuchung
        {
            public const string SelectLagerPlatz = nameof(Minusbuchung) + "." + nameof(SelectLagerPlatz);
            public const string SelectArtikel = nameof(Minusbuchung) + "." + nameof(SelectArtikel);
        }

        public static class Nachschub
        {
            public const string SelectNachschubtype = nameof(Nachschub) + "." + nameof(SelectNachschubtype);
            public const string SelectArtikel = nameof(Nachschub) + "." + nameof(SelectArtikel);
            /// <summary>
            /// Shares the member name Overview with Settings, but yields "Nachschub.Overview"
            /// rather than "Settings.Overview".
            /// </summary>
            public const string Overview = nameof(Nachschub) + "." + nameof(Overview);
        }

        public static class Plusbuchung
        {
            public const string SelectArtikel = nameof(Plusbuchung) + "." + nameof(SelectArtikel);
            public const string SelectLagerPlatz = nameof(Plusbuchung) + "." + nameof(SelectLagerPlatz);
        }

        public static class RollendeKommissionierung
        {
            public const string SelectPickwagen = nameof(RollendeKommissionierung) + "." + nameof(SelectPickwagen);
            public const string CreatePickliste = nameof(RollendeKommissionierung) + "." + nameof(CreatePickliste);
            /// <summary>
            /// The space in nameof (PickArtikel) changes nothing; the value is
            /// "RollendeKommissionierung.PickArtikel".
            /// </summary>
            public const string PickArtikel = nameof(RollendeKommissionierung) + "." + nameof (PickArtikel);
            public const string SelectBox = nameof(RollendeKommissionierung) + "." + nameof(SelectBox);
            public const string PicklisteOverview = nameof(RollendeKommissionierung) + "." + nameof(PicklisteOverview);
            public const string Boxen = nameof(RollendeKommissionierung) + "." + nameof(Boxen);
            public const string BoxenUmpacken = nameof(RollendeKommissionierung) + "." + nameof(BoxenUmpacken);
        }

        public static class SammelUmlagerung
        {
            /// <summary>
            /// The line break only wraps the declaration; the value is
            /// "SammelUmlagerung.SelectUmlagerungsPlatz".
            /// </summary>
            public const string SelectUmlagerungsPlatz 
                = nameof(SammelUmlagerung) + "." + nameof(SelectUmlagerungsPlatz);
            public const string SelectQuellLagerPlatz 
                = nameof(SammelUmlagerung) + "." + nameof(SelectQuellLagerPlatz);
            public const string SelectArtikelForUmlagerungsPlatz 
                = nameof(SammelUmlagerung) + "." + nameof(SelectArtikelForUmlagerungsPlatz);
            public const string SelectArtikelForZielPlatz 
                = nameof(SammelUmlagerung) + "." + nameof(SelectArtikelForZielPlatz);
            public const string SelectZielLagerPlatzForArtikelList 
                = nameof(SammelUmlagerung) + "." + nameof(SelectZielLagerPlatzForArtikelList);
            public const string SelectZielLagerPlatzForKomplettenPlatz 
                = nameof(SammelUmlagerung) + "." + nameof(SelectZielLagerPlatzForKomplettenPlatz);
            
            /// <summary>
            /// Set apart by a blank line but built the same way: "SammelUmlagerung.SelectLager".
            /// </summary>
            public const string SelectLager = nameof(SammelUmlagerung) + "." + nameof(SelectLager);
        }

        /// <summary>
        /// Shares CreatePickliste, PickArtikel and PicklisteOverview with RollendeKommissionierung;
        /// only the prefix separates, for example, "Sammelkommissionierung.PickArtikel" from
        /// "RollendeKommissionierung.PickArtikel".
        /// </summary>
        public static class Sammelkommissionierung
        {
            public const string SelectPickliste = nameof(Sammelkommissionierung) + "." + nameof(SelectPickliste);
            public const string CreatePickliste = nameof(Sammelkommissionierung) + "." + nameof(CreatePickliste);
            public const string PickArtikel = nameof(Sammelkommissionierung) + "." + nameof(PickArtikel);
            public const string PicklisteOverview = nameof(Sammelkommissionierung) + "." + nameof(PicklisteOverview);
        }

        public static class Settings
        {
            public const string Overview = nameof(Settings) + "." + nameof(Overview);
            public const string MobileServerList = nameof(Settings) + "." + nameof(MobileServerList);
            public const string EnterMobileServer = nameof(Settings) + "." + nameof(EnterMobileServer);
            public const string BluetoothScanner = nameof(Settings) + "." + nameof(BluetoothScanner);
            public const string Sounds = nameof(Settings) + "." + nameof(Sounds);
            public const string Input = nameof(Settings) + "." + nameof(Input);
            public const string MengenEingabeLayout = nameof(Settings) + "." + nameof(MengenEingabeLayout);
            public const string Log = nameof(Settings) + "." + nameof(Log);
            /// <summary>
            /// Built from fixed text rather than the member name: the value is
            /// "Settings.Dashboard", and renaming DashboardLayout leaves it unchanged.
            /// </summary>
            public const string DashboardLayout = nameof(Settings) + ".Dashboard";
        }

        public static class Startup
        {
            /// <summary>
            /// Same member name as Settings.EnterMobileServer, but the prefix makes this the
            /// distinct key "Startup.EnterMobileServer".
            /// </summary>
            public const string EnterMobileServer = nameof(Startup) + "." + nameof(EnterMobileServer);
            public const string TokenAuthorization = nameof(Startup) + "." + nameof(TokenAuthorization);
            public const string Login = nameof(Startup) + "." + nameof(Login);
        }

        /// <summary>
        /// The prefix "Umlagerung." never matches "SammelUmlagerung.", so identical member names
        /// such as SelectQuellLagerPlatz still give different keys.
        /// </summary>
        public static class Umlagerung
        {
            public const string SelectQuellLagerPlatz 
                = nameof(Umlagerung) + "." + nameof(SelectQuellLagerPlatz);
            public const string SelectArtikel 
                = nameof(Umlagerung) + "." + nameof(SelectArtikel);
            public const string SelectZielLagerPlatzForArtikelList 
                = nameof(Umlagerung) + "." + nameof(SelectZielLagerPlatzForArtikelList);
        }

        public static class Wareneingang
        {
            public const string SelectBestellungOrLieferant = nameof(Wareneingang) + "." + nameof(SelectBestellungOrLieferant);
            public const string SelectArtikel = nameof(Wareneingang) + "." + nameof(SelectArtikel);
            public const string EnterSeriennummern = nameof(Wareneingang) + "." + nameof(EnterSeriennummern);
            public const string SelectLagerPlatz = nameof(Wareneingang) + "." + nameof(SelectLagerPlatz);
            /// <summary>
            /// Built from fixed text: the value is "Wareneingang.Einkaufspreis", and renaming
            /// EnterEinkaufswert does not change it.
            /// </summary>
            public const string EnterEinkaufswert = nameof(Wareneingang) + ".Einkaufspreis";
        }
    }
}
