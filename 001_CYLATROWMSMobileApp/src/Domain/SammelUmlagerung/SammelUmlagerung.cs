/*
 * Coordinates a two-stage relocation: stock moves from a source place onto an intermediate
 * relocation place, and later from there onto a target place. A third variant moves a whole place
 * into another warehouse through a service request. The three injected collaborators do the actual
 * work. This class wires source and target into them and raises events so a listener can react to
 * selections and requests. Each booking entry point first calls Reset, which clears all three
 * collaborators, so the new booking starts from reset collaborators whatever kind came before.
 */
#nullable enable
using System;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.WarenBuchung;
using CYLATRO.WMS.MobileApp.Model.WarenLager;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service.Requests.Umlagerung;

namespace CYLATRO.WMS.MobileApp.Domain.SammelUmlagerung
{
    public class SammelUmlagerung : DomainModel, ISammelUmlagerung
    {
        /// <summary>
        /// Intermediate place. It is the target of the first stage and the source of the second,
        /// and its Key names the source place in the warehouse-to-warehouse request.
        /// </summary>
        private WarenLagerPlatzWithMenge? umlagerungsplatz;
        private WarenLagerPlatz? quellLagerPlatz;
        private WarenLagerPlatz? zielLagerPlatz;

        public SammelUmlagerung(IUmlagerungAufUmlagerungsPlatz umlagerungAufUmlagerungsPlatz,
            IUmlagerungAufZielPlatz umlagerungAufZielPlatz,
            IPlatzInLagerUmlagerungServiceRequest platzInLagerUmlagerungServiceRequest)
        {
            // All three collaborators are mandatory, and a null argument fails construction with
            // ArgumentNullException.
            UmlagerungAufUmlagerungsPlatz = umlagerungAufUmlagerungsPlatz ??
                                            throw new ArgumentNullException(nameof(umlagerungAufUmlagerungsPlatz));
            UmlagerungAufZielPlatz = umlagerungAufZielPlatz ??
                                     throw new ArgumentNullException(nameof(umlagerungAufZielPlatz));
            PlatzInLagerUmlagerungServiceRequest = platzInLagerUmlagerungServiceRequest ?? throw new ArgumentNullException(nameof(platzInLagerUmlagerungServiceRequest));
        }

        public event Action? OnUmlagerungsPlatzSelected;
        public event Action? OnQuellPlatzSelected;
        public event Action? OnZielPlatzRequested;
        public event Action? OnAnderesLagerRequested;
        public event Action? OnArtikelAufUmlagerungsPlatzEmpty;

        public WarenLagerPlatzWithMenge? UmlagerungsPlatz
        {
            get => umlagerungsplatz;
            set
            {
                // The event fires only for a non-null value, so clearing the place notifies
                // nobody. The invocation does not depend on Set, so it also fires when the same
                // place is assigned again.
                Set(ref umlagerungsplatz, value);
                if (value != null)
                {
                    OnUmlagerungsPlatzSelected?.Invoke();
                }
            }
        }

        public WarenLagerPlatz? QuellLagerPlatz
        {
            get => quellLagerPlatz;
            set
            {
                Set(ref quellLagerPlatz, value);
                if (value != null)
                {
                    OnQuellPlatzSelected?.Invoke();
                }
            }
        }

        public WarenLagerPlatz? ZielLagerPlatz
        {
            get => zielLagerPlatz;
            set
            {
                Set(ref zielLagerPlatz, value);
                // Forwarded on every assignment, including null, so the second-stage collaborator
                // sees the same target. Code that writes the field directly skips this.
                UmlagerungAufZielPlatz.ZielLagerPlatz = value;
            }
        }

        public UmlagerungsWarenLager? ZielLager { get; set; }

        public IUmlagerungAufUmlagerungsPlatz UmlagerungAufUmlagerungsPlatz { get; }

        public IUmlagerungAufZielPlatz UmlagerungAufZielPlatz { get; }

        public IPlatzInLagerUmlagerungServiceRequest PlatzInLagerUmlagerungServiceRequest { get; }

        public LagerWarenBuchung? CurrentLagerWarenBuchung { get; set; }

        /// <summary>
        /// Stored only in UmlagerungAufZielPlatz, so the second-stage comment is also the text
        /// CreateLagerWarenBuchung copies into a warehouse-to-warehouse booking.
        /// </summary>
        public string? Comment
        {
            get => UmlagerungAufZielPlatz.Comment;
            set => UmlagerungAufZielPlatz.Comment = value;
        }

        public void ArtikelAufUmlagerungsplatzUmlagern(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            Reset();
            // First stage: the selected QuellLagerPlatz becomes the source and the relocation
            // place the target. The source is assigned before SetFirstArtikel is called.
            UmlagerungAufUmlagerungsPlatz.QuellLagerPlatz = QuellLagerPlatz;
            UmlagerungAufUmlagerungsPlatz.SetFirstArtikel(buchungArtikel);
            UmlagerungAufUmlagerungsPlatz.ZielLagerPlatz = UmlagerungsPlatz;
        }

        public void KomplettenPlatzAufUmlagerungsplatzUmlagern()
        {
            Reset();
            UmlagerungAufUmlagerungsPlatz.QuellLagerPlatz = QuellLagerPlatz;
            UmlagerungAufUmlagerungsPlatz.KompletterPlatz();
            UmlagerungAufUmlagerungsPlatz.ZielLagerPlatz = UmlagerungsPlatz;
        }

        public void ZielplatzRequested()
        {
            OnZielPlatzRequested?.Invoke();
        }

        public void AnderesLagerRequested()
        {
            OnAnderesLagerRequested?.Invoke();
        }

        public void SetFirstArtikelForZielplatz(WarenBuchungArtikel<ArtikelAufPlatzMitMhdChargen, WarenBuchungArtikelInfoWithArtikelKey> buchungArtikel)
        {
            Reset();
            // Second stage: the relocation place becomes the source. The target is whatever the
            // ZielLagerPlatz setter last forwarded.
            UmlagerungAufZielPlatz.QuellLagerPlatz = umlagerungsplatz;
            UmlagerungAufZielPlatz.SetFirstArtikel(buchungArtikel);
        }

        public void KomplettenPlatzAufZielPlatzUmlagern()
        {
            Reset();
            UmlagerungAufZielPlatz.QuellLagerPlatz = umlagerungsplatz;
            UmlagerungAufZielPlatz.KompletterPlatz();
        }

        public void KomplettenPlatzDirektAufZielPlatzUmlagern(WarenLagerPlatz zielLagerPlatz)
        {
            Reset();
            // Writes the field, not the property, so the setter's forwarding does not run. The
            // target reaches the collaborator only as the method argument.
            this.zielLagerPlatz = zielLagerPlatz;
            UmlagerungAufZielPlatz.QuellLagerPlatz = umlagerungsplatz;
            UmlagerungAufZielPlatz.KomplettenPlatzDirektAufZielPlatzUmlagern(zielLagerPlatz);
        }

        public void KomplettenPlatzInLagerUmlagern(UmlagerungsWarenLager zielLager, LagerWarenBuchungMode mode)
        {
            Reset();
            ZielLager = zielLager;
            CreateLagerWarenBuchung(mode);
            PlatzInLagerUmlagerungServiceRequest.LagerWarenBuchung = CurrentLagerWarenBuchung;
            // Precondition: UmlagerungsPlatz must be set. The null-forgiving operator only
            // silences the compiler, so a null place throws NullReferenceException here, after
            // Reset and the first request assignments have already run.
            PlatzInLagerUmlagerungServiceRequest.QuellplatzKey = umlagerungsplatz!.Key;
            PlatzInLagerUmlagerungServiceRequest.ZielLagerKey = ZielLager.WarenLagerKey;
            PlatzInLagerUmlagerungServiceRequest.Refresh();
        }

        public void ResetAfterUmlagerungInLager()
        {
            // Clears the inputs of a warehouse-to-warehouse relocation, including the shared
            // Comment, but leaves the selected places unchanged.
            ZielLager = null;
            PlatzInLagerUmlagerungServiceRequest.Reset();
            Comment = null;
            CurrentLagerWarenBuchung = null;
        }

        public void ResetAfterUmlagerungAufUmlagerungsPlatz()
        {
            UmlagerungAufUmlagerungsPlatz.ResetAfterUmlagerung(true);
        }

        public void ResetAfterUmlagerungAufZielPlatz(bool isUmlagerungsPlatzEmpty)
        {
            UmlagerungAufZielPlatz.ResetAfterUmlagerung(true);
            if (isUmlagerungsPlatzEmpty)
            {
                // The source is dropped only when the relocation place ran empty. The field is
                // written directly, so no selection event is raised.
                quellLagerPlatz = null;
            }
        }

        public void ArtikelAufUmlagerungsPlatzEmpty()
        {
            // The source is cleared before listeners run, so a handler reading QuellLagerPlatz
            // already sees null.
            quellLagerPlatz = null;
            OnArtikelAufUmlagerungsPlatzEmpty?.Invoke();
        }

        private void Reset()
        {
            UmlagerungAufUmlagerungsPlatz.ResetAfterUmlagerung(true);
            UmlagerungAufZielPlatz.ResetAfterUmlagerung(true);
            PlatzInLagerUmlagerungServiceRequest.Reset();
        }

        private void CreateLagerWarenBuchung(LagerWarenBuchungMode mode)
        {
            // Comment is copied when the booking is created, so later edits to Comment do not
            // change this booking unless it is rebuilt.
            CurrentLagerWarenBuchung = new LagerWarenBuchung { Kommentar = Comment, Mode = mode };
        }
    }
}
