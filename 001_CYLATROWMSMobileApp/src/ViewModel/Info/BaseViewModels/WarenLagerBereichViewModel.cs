/*
 * Holds one WarenLagerBereich for display. The object is assigned after construction, and its
 * Kuerzel becomes the Title.
 */
using CYLATRO.WMS.MobileApp.Model.Image;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    public class WarenLagerBereichViewModel : BaseViewModel
    {
        #region Fields
        private Model.WarenLagerBereich.WarenLagerBereich warenLagerBereich;

        #endregion

        #region Constructors

        public WarenLagerBereichViewModel(IBaseViewModelParams parameters)
            : base(parameters)
        {
        }

        #endregion

        #region Properties

        public Model.WarenLagerBereich.WarenLagerBereich WarenLagerBereich
        {
            get
            {
                return warenLagerBereich;
            }

            set
            {
                // Title and Model follow only when Set reports a new value. Title is a plain
                // auto-property, so assigning it here raises no change notice by itself.
                if (Set(ref warenLagerBereich, value))
                {
                    Title = value.Kuerzel;
                    this.Model = value;
                }
            }
        }

        public string Title { get; set; }

        #endregion
    }
}
