/*
 * Free-mode source-place selection for replenishment: it reuses SelectQuellLagerPlatzViewModel
 * with the shared nachschub, hides the other-warehouse and target-place buttons, and on Reset
 * clears nachschub's source place.
 */
using CYLATRO.WMS.MobileApp.Domain.Nachschub;
using CYLATRO.WMS.MobileApp.Service.Requests;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.SammelUmlagerung;
using CYLATRO.WMS.MobileApp.Localization;

namespace CYLATRO.WMS.MobileApp.ViewModel.Nachschub
{
    public class SelectQuellPlatzSubViewModel : SelectQuellLagerPlatzViewModel
    {
        private readonly INachschub nachschub;
        public SelectQuellPlatzSubViewModel(IPageViewModelParams parameters,
            ILagerPlatzMitBestandServiceRequest selectLagerPlatz,
            INachschub sammelUmlagerung,
            IGetAllArtikelAufWarenLagerPlatzServiceRequest getAllArtikelAufWarenLagerPlatzServiceRequest, 
            IGetAllArtikelAufWarenLagerPlatzByKeywordServiceRequest getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest) : 
            base(parameters, selectLagerPlatz, sammelUmlagerung, getAllArtikelAufWarenLagerPlatzServiceRequest, getAllArtikelAufWarenLagerPlatzByKeywordServiceRequest)
        {
            // The same object given to the base is kept here under its INachschub type for Reset.
            nachschub = sammelUmlagerung;
           
            IsAnderesLagerButtonVisible = false;
            IsZielplatzButtonVisible = false;
        }

        /// <summary>
        /// Clearing QuellLagerPlatz before UpdateInstruction lets the instruction reflect that no
        /// source place is chosen.
        /// </summary>
        public override void Reset()
        {
            nachschub.QuellLagerPlatz = null;
            UpdateInstruction();
        }

        /// <summary>
        /// Overridden empty so base logic never changes the button visibility set in the
        /// constructor.
        /// </summary>
        protected override void UpdateAnderesLagerButtonVisibility()
        {
            //Kein anderes Lager möglich
        }
    }
}
