/*
 * Exposes the three service requests LagerPlatz, LeerePlaetzeFuerArtikel and
 * BelegtePlaetzeMitArtikel to the wareneingang workflow and adds no behaviour of its own.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;
using System;

namespace CYLATRO.WMS.MobileApp.Domain.Wareneingang
{
    /// <summary>
    /// Domain model for wareneingang workflows.
    /// </summary>
    public class SelectLagerPlatz : DomainModel, ISelectLagerPlatz
    {
        /// <summary>
        /// A null argument throws ArgumentNullException with its name, so all three read-only
        /// properties are always set after construction.
        /// </summary>
        public SelectLagerPlatz(
            ILagerPlatzServiceRequest lagerPlatz,
            ILeerePlaetzeFuerArtikelServiceRequest leerePlaetzeFuerArtikel,
            IBelegtePlaetzeMitArtikelServiceRequest belegtePlaetzeMitArtikel)
        {
            LagerPlatz = lagerPlatz ?? throw new ArgumentNullException(nameof(lagerPlatz));
            LeerePlaetzeFuerArtikel = leerePlaetzeFuerArtikel ?? throw new ArgumentNullException(nameof(leerePlaetzeFuerArtikel));
            BelegtePlaetzeMitArtikel = belegtePlaetzeMitArtikel ?? throw new ArgumentNullException(nameof(belegtePlaetzeMitArtikel));
        }

        /// <summary>
        /// Service/Request reference to LagerPlatz.
        /// </summary>
        public ILagerPlatzServiceRequest LagerPlatz { get; }

        /// <summary>
        /// Service/Request reference to LeerePlaetzeFuerArtikel.
        /// </summary>
        public ILeerePlaetzeFuerArtikelServiceRequest LeerePlaetzeFuerArtikel { get; }

        /// <summary>
        /// Service/Request reference to BelegtePlaetzeMitArtikel.
        /// </summary>
        public IBelegtePlaetzeMitArtikelServiceRequest BelegtePlaetzeMitArtikel { get; }
    }
}
