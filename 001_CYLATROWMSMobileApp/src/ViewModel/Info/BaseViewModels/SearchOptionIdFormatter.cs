/*
 * Localizes SearchOptionId values for the search page pickers by reusing the generic enum
 * formatter with a prefixed resource key.
 */
using CYLATRO.WMS.MobileApp.Localization;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    public class SearchOptionIdFormatter : EnumFormatter<SearchOptionId>, ISearchOptionIdFormatter
    {
        #region Constructors

        public SearchOptionIdFormatter(ILocalizationProvider localizationProvider)
            : base(localizationProvider)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Prepends Info_Search_ to whatever key the base builds, so a base key K is looked up as
        /// Info_Search_K.
        /// </summary>
        protected override string GetKeyForEnum(SearchOptionId value)
        {
            return "Info_Search_" + base.GetKeyForEnum(value);
        }

        #endregion
    }
}
