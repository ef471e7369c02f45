/*
 * Wraps one ArtikelDetail as a key/value row: Key shows the detail's CustomName, Value shows its
 * Value, and the detail also becomes the base Model.
 */
using CYLATRO.WMS.MobileApp.Domain.Info;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using System;
using System.Linq;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    public class ArtikelDetailViewModel : BaseViewModel
    {
        #region Constructors

        public ArtikelDetailViewModel(IBaseViewModelParams parameters, ArtikelDetail detail)
            : base(parameters)
        {

            Detail = detail ?? throw new ArgumentNullException(nameof(detail));


            Key = detail.CustomName;
            Value = detail.Value;

            Model = Detail;

            // Editability is looked up by the detail's Name, not by the CustomName shown as Key; a
            // name missing from InfoController.Changeable leaves the row read-only.
            CanChange = InfoController.Changeable.Contains(detail.Name);
        }

        #endregion

        #region Properties

        public string Key
        {
            get;
            set;
        }

        public string Value
        {
            get;
            set;
        }

        public ArtikelDetail Detail { get; }

        public bool CanChange { get; set; }

        #endregion
    }
}
