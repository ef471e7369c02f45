/*
 * Prepares one pick list for display: a name built from key and name, a detail text with the order
 * count and article quantity, the date and time of its timestamp, and its comment.
 */
using CYLATRO.WMS.MobileApp.Model.Picklisten;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung
{
    public class PicklisteViewModel : BaseViewModel
    {
        public PicklisteViewModel(IBaseViewModelParams parameters, Pickliste pickliste) : base(parameters)
        {
            Pickliste = pickliste ?? throw new ArgumentNullException(nameof(pickliste));
            Model = pickliste;

            Name = $"{Pickliste.Key} - {Pickliste.Name}";

            // Only a positive quick slot is appended. For key 42, name X and slot 3 the name
            // becomes "42 - X (3)"; with slot 0 it stays "42 - X".
            if (Pickliste.QuickSlot > 0)
            {
                Name += $" ({Pickliste.QuickSlot})";
            }

            DetailText = LocalizationProvider.Localize("Sammelkommissionierung_SelectPickliste_Pickliste_DetailText", Pickliste.AnzahlAuftrage, Pickliste.ArtikelMenge);

            Date = DateTimeFormatter.ToShortDate(Pickliste.Zeitstempel);
            Time = DateTimeFormatter.ToShortTime(Pickliste.Zeitstempel);

            Comment = Pickliste.Kommentar;
        }

        public Pickliste Pickliste { get; }
        
        public string Name { get; }

        public string DetailText { get; }

        public string Date { get; }

        public string Time { get; }

        public string Comment { get; }
    }
}
