/*
 * Backs the page where the quantity-entry layout is picked. A list of the three localized layout
 * names is bound by index to SettingsData.EingabeLayout, and a StandardArtikelEingabeViewModel
 * sub-view model is exposed beside it. Changes to EingabeLayout from anywhere are re-announced as
 * LayoutIndex.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Domain;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Components;

namespace CYLATRO.WMS.MobileApp.ViewModel.Settings
{
    public class MengenEingabeLayoutSettingsViewModel : PageViewModel
    {
        #region private fields

        private readonly ISettingsDomain domainModel;

        #endregion

        #region constructors

        public MengenEingabeLayoutSettingsViewModel(IPageViewModelParams parameters, ISettingsDomain domainModel) : base(parameters)
        {
            this.domainModel = domainModel ?? throw new ArgumentNullException(nameof(domainModel));
            this.ArtikelEingabe = this.CreateSubViewModel<StandardArtikelEingabeViewModel>();

            this.Title = this.LocalizationProvider.Localize("MengenEingabeLayoutSettings_Title");

            // List positions stand for layout values. LayoutIndex casts the index straight to
            // MengenEingabeLayout, so this order must match the enum's numeric values for Layout1,
            // Layout2 and Layout3.
            this.Layouts = new ObservableCollection<string>
            {
                this.LocalizationProvider.Localize("MengenEingabeLayout_Layout1"),
                this.LocalizationProvider.Localize("MengenEingabeLayout_Layout2"),
                this.LocalizationProvider.Localize("MengenEingabeLayout_Layout3"),
            };

            this.SettingsData.PropertyChanged += SettingsData_PropertyChanged;
        }

        #endregion

        #region properties

        /// <summary>
        /// Stores nothing itself. The setter casts without a range check, so an index outside the
        /// enum's defined values is written to SettingsData as it is.
        /// </summary>
        public int LayoutIndex
        {
            get { return (int)this.SettingsData.EingabeLayout; }
            set { this.SettingsData.EingabeLayout = (MengenEingabeLayout)value; }
        }

        public ObservableCollection<string> Layouts { get; }

        public StandardArtikelEingabeViewModel ArtikelEingabe { get; }

        #endregion

        #region private methods

        /// <summary>
        /// Turns the EingabeLayout notification into one for LayoutIndex, which has no backing
        /// field of its own.
        /// </summary>
        private void SettingsData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(SettingsData.EingabeLayout)))
            {
                this.OnPropertyChanged(nameof(this.LayoutIndex));
            }
        }

        #endregion
    }
}
