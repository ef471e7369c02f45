using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Generic
{
    /// <summary>
    ///     Base class for model based ViewModels that display the model inside a list etc.
    /// </summary>
    /// <typeparam name="TModel">The model type</typeparam>
    public abstract class PreviewModel<TModel> : BaseViewModel
        where TModel : class
    {
        private TModel model;
        private string title;

        /// <summary>
        ///     Default constructor
        /// </summary>
        protected PreviewModel(IBaseViewModelParams parameters, TModel model)
            : base(parameters)
        {
            DefinedModel = model;
        }

        /// <summary>
        ///     The title that should be displayed for the represented model
        /// </summary>
        public string Title
        {
            get => title;
            set => Set(ref title, value);
        }

        /// <summary>
        ///     The details that should be displayed for the represented model
        /// </summary>
        public string Details { get; private set; }

        /// <summary>
        ///     Represented bookable or chosen instance of the model
        /// </summary>
        public TModel DefinedModel
        {
            get => model;
            set
            {
                // Model is only reassigned when the value actually changed, but title and details
                // are refreshed for every non-null assignment, even the same instance.
                if (Set(ref model, value))
                {
                    Model = DefinedModel;
                }

                // A null model keeps the previous title and details, since GetTitle and GetDetails
                // dereference DefinedModel.
                if (value != null)
                {
                    OnModelChanged();
                }
            }
        }

        protected virtual void OnModelChanged()
        {
            UpdateTitle();
            UpdateDetails();
        }

        protected virtual void UpdateTitle()
            => Title = GetTitle();

        /// <summary>
        /// Details is not a notifying property, so a view bound to it sees a new value only when it
        /// reads it again.
        /// </summary>
        protected void UpdateDetails()
            => Details = GetDetails();

        protected abstract string GetDetails();

        protected abstract string GetTitle();
    }
}
