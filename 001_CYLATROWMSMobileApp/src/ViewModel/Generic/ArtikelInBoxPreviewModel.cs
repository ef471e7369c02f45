using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Service;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    /// <summary>
    /// Diese Klasse wird für die Anzeige eines Artikels benutzt, der sich 
    /// in der ausgewählten Box befindet und gezählt wird.
    /// </summary>
    public class ArtikelInBoxPreviewModel : ArtikelPreviewModel<ArtikelInBox>
    {
        private readonly IMengeFormatter mengeFormatter;

        #region Constructors

        public ArtikelInBoxPreviewModel(IBaseViewModelParams parameters, IImageProvider imageProvider, IMengeFormatter mengeFormatter, ArtikelInBox artikel)
            : base(parameters, imageProvider, artikel)
        {
            this.mengeFormatter = mengeFormatter ?? throw new ArgumentNullException(nameof(mengeFormatter));
            // Runs after the formatter is assigned, so the title uses the quantity format.
            UpdateTitle();
        }

        /// <summary>
        /// In Funktion wird die Einzelmenge anders dargestellt. Im Falle einer Zusammengesetzten Artikels
        /// wird das momentan gezählt Mengeanteil dem Mengeanteil vom Gesamtartikel angezeigt.
        /// </summary>
        protected override string GetTitle()
        {
            // Without a formatter, the base title is used.
            if (mengeFormatter != null)
            {
                string menge = mengeFormatter.FormatMenge(DefinedModel.MengeAktuell);
                // A partially counted article shows its progress, e.g. 2 of 5 gives "2/5 x Name".
                // Once the total is reached, only "5 x Name" is shown.
                if (DefinedModel.MengeAktuell < DefinedModel.MengeInsgesammt)
                {
                    string mengeInsg = mengeFormatter.FormatMenge(DefinedModel.MengeInsgesammt);
                    return $"{menge}/{mengeInsg} x {DefinedModel.Name}";
                }
                else
                {
                    return $"{menge} x {DefinedModel.Name}";
                }
            }
            else
            {
                return base.GetTitle();
            }
        }

        #endregion
    }
}
