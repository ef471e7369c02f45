namespace CYLATRO.WMS.MobileApp.Domain.Nachschub
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CYLATRO.WMS.MobileApp.Annotations;
    using CYLATRO.WMS.MobileApp.Core;
    using CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung;
    using CYLATRO.WMS.MobileApp.Model;
    using CYLATRO.WMS.MobileApp.Model.Artikel;
    using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;

    /// <summary>
    /// Works through a replenishment list, one article at a time; skipped articles go back into the
    /// list only after leaving the current source location.
    /// </summary>
    public class Nachschub : SammelUmlagerung, INachschub
    {
        private readonly List<int> skippedArtikelKeys;
        private Nachschubliste selectedNachschublisteType;
        private ArtikelAufNachschubliste currendArtikel;

        public Nachschub(
            [NotNull] IUmlagerungAufUmlagerungsPlatz umlagerungAufUmlagerungsPlatz,
            [NotNull] IUmlagerungAufZielPlatz umlagerungAufZielPlatz,
            [NotNull] IPlatzInLagerUmlagerungServiceRequest platzInLagerUmlagerungServiceRequest)
            : base(umlagerungAufUmlagerungsPlatz, umlagerungAufZielPlatz, platzInLagerUmlagerungServiceRequest)
        {
            this.skippedArtikelKeys = new List<int>();
        }

        public event Action OnNachschubTypeSelected;

        public event Action OnCurrendArtikelChanged;

        public event Action OnOverviewRequested;

        public Nachschubliste SelectedNachschublisteType
        {
            get => this.selectedNachschublisteType;
            set
            {
                this.Set(ref this.selectedNachschublisteType, value, false, nameof(this.SelectedNachschublisteType));

                if (value == null)
                {
                    return;
                }

                this.OnNachschubTypeSelected?.Invoke();
            }
        }

        public ArtikelAufNachschubliste CurrendArtikel
        {
            get => this.currendArtikel;

            // Unlike the other properties this raises no change notification; the event fires only
            // for non-null values here, and SetNextArtikel fires it for null.
            private set
            {
                this.currendArtikel = value;

                if (value == null)
                {
                    return;
                }

                this.OnCurrendArtikelChanged?.Invoke();
            }
        }

        public ObservableRangeCollection<ArtikelAufNachschubliste> Nachschubliste { get; set; }

        public double UmgelagerteMenge { get; set; }

        public void NextArtikel()
        {
            // An empty list is ignored; otherwise the first entry is removed and treated as the
            // current article.
            if (this.Nachschubliste.Count == 0)
            {
                return;
            }

            this.Nachschubliste.RemoveAt(0);
            // The skipped key only blocks articles at the current source location, because the
            // filter in SetNextArtikel allows keys from other locations.
            this.skippedArtikelKeys.Add(this.CurrendArtikel.Key);
            this.SetNextArtikel();
        }

        public void SetNextArtikel()
        {
            // Without a source location the key 0 is used, so every article at another location
            // counts as selectable.
            var currendQuellLagerPlatz = this.QuellLagerPlatz?.Key ?? 0;
            this.CurrendArtikel = this.Nachschubliste?.FirstOrDefault(a => !this.skippedArtikelKeys.Contains(a.Key) || currendQuellLagerPlatz != a.WarenLagerPlatzKey);

            // Moving to a different location, or reaching the end of the list, clears the skip
            // list so skipped articles can come up again.
            if (this.CurrendArtikel == null || this.CurrendArtikel.WarenLagerPlatzKey != currendQuellLagerPlatz)
            {
                this.ClearSkippedArtikel();
            }

            if (this.CurrendArtikel == null)
            {
                // The setter does not raise the event for null, so the end of the list is
                // signalled here explicitly.
                this.OnCurrendArtikelChanged?.Invoke();
            }
        }

        public void OverviewRequested()
        {
            this.OnOverviewRequested?.Invoke();
        }

        public void ClearSkippedArtikel()
        {
            this.skippedArtikelKeys.Clear();
        }
    }
}
