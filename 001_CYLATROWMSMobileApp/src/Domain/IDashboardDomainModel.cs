/*
 * Declares the dashboard state: the selected widget, the widgets that follow it, and selection
 * actions for settings, feedback, goods receipt and a placeholder.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.Dashboard;
using System.Collections.Generic;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public interface IDashboardDomainModel : IDomainModel, INotifyPropertyChanged
    {
        Widget SelectedDashboardWidget { get; set; }
        /// <summary>
        /// Has only a getter, so callers can change the list's contents but cannot replace the
        /// list.
        /// </summary>
        List<Widget> NextDashboardWidgets { get; }

        void SelectSettings();
        void SelectFeedback();
        void SelectWareneingang();
        void PlaceholderSelected();
    }
}
