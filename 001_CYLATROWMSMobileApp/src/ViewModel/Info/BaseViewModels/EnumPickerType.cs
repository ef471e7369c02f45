/*
 * Picker entry that pairs an enum value with its display text. The text is formatted once in the
 * constructor, so Title is fixed from then on.
 */
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    public class EnumPickerType<TEnum>
    {
        #region Constructors

        public EnumPickerType(TEnum id, IEnumFormatter<TEnum> enumFormatter)
        {
            if (enumFormatter == null)
            {
                throw new ArgumentNullException(nameof(enumFormatter));
            }

            Id = id;
            Title = enumFormatter.FormatEnum(id);
        }

        #endregion

        #region Properties

        public TEnum Id { get; }

        public string Title { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Returning Title means a control that renders items through ToString shows the formatted
        /// text instead of the enum name.
        /// </summary>
        public override string ToString()
        {
            return Title;
        }

        #endregion
    }
}
