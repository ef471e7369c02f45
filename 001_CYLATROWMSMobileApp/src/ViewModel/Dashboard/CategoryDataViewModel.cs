/*
 * Wraps one category/value entry for a chart, working out its display label once in the
 * constructor through the injected enum formatter and copying the value. Both properties are fixed
 * after construction, so new data means creating new instances, which is what the parent chart
 * does on each refresh.
 */
using System;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

namespace CYLATRO.WMS.MobileApp.ViewModel.Dashboard
{
    public class CategoryDataViewModel<TCategoryEnum, TEnumFormatter>
        : BaseViewModel
        where TEnumFormatter : IEnumFormatter<TCategoryEnum>
    {
        private readonly TEnumFormatter enumFormatter;

        public CategoryDataViewModel(IBaseViewModelParams parameters, CategoryData<TCategoryEnum> categoryData, TEnumFormatter enumFormatter) : base(parameters)
        {
            this.enumFormatter = enumFormatter;

            CategoryData = categoryData ?? throw new ArgumentNullException(nameof(categoryData));

            CategoryName = (enumFormatter).FormatEnum(CategoryData.CategorieType);
            // Kept as a double; the parent chart rounds only the largest of these values when it
            // sizes its axis.
            Value = CategoryData.Value;
        }

        public CategoryData<TCategoryEnum> CategoryData { get; }

        public string CategoryName { get; }

        public double Value { get; }
    }
}
