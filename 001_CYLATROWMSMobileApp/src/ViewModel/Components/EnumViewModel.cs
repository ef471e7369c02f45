/*
 * Wraps one enum value for display and builds its title once, in the constructor, through the
 * given formatter, which must not be null. The title can be overwritten later, while EnumValue
 * stays fixed.
 */
using System;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public class EnumViewModel<TEnum, TEnumFormatter> : BaseViewModel where TEnumFormatter : IEnumFormatter<TEnum>
    {
        private string title;

        public EnumViewModel(IBaseViewModelParams parameters, TEnumFormatter enumFormatter, TEnum enumType) : base(parameters)
        {
            if (enumFormatter == null)
            {
                throw new ArgumentNullException(nameof(enumFormatter));
            }

            EnumValue = enumType;

            Title = enumFormatter.FormatEnum(enumType);
        }

        public string Title
        {
            get => title;
            set => Set(ref title, value);
        }

        public TEnum EnumValue { get; }
    }
}
