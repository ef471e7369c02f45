/*
 * Dashboard domain model that turns user choices into events for its controller.
 * NextDashboardWidgets is consumed from the front: choosing a placeholder takes its first widget
 * and assigns it to SelectedDashboardWidget.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.Dashboard;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public class Dashboard : DomainModel, IDashboardDomainModel
    {
        private Widget selectedDashboardWidget;

        public Dashboard()
        {
            NextDashboardWidgets = new List<Widget>();
        }

        public event Action OnSettingsSelected;
        public event Action OnFeedbackSelected;
        public event Action OnWareneingangSelected;
        public event Action OnDashboardWidgetSelected;
        public event Action OnPlaceholderSelected;

        public Widget SelectedDashboardWidget
        {
            get => selectedDashboardWidget;
            set
            {
                Set(ref selectedDashboardWidget, value);
                // OnDashboardWidgetSelected fires on every non-null assignment, even when the same
                // widget is set again.
                if (selectedDashboardWidget != null)
                {
                    OnDashboardWidgetSelected?.Invoke();
                }
            }
        }

        public List<Widget> NextDashboardWidgets { get; }

        public void SelectSettings()
        {
            OnSettingsSelected?.Invoke();
        }

        public void SelectFeedback()
        {
            OnFeedbackSelected?.Invoke();
        }

        public void SelectWareneingang()
        {
            OnWareneingangSelected?.Invoke();
        }


        /// <summary>
        /// OnPlaceholderSelected is raised before the next widget is taken. An empty list yields
        /// null, which clears the selection without raising OnDashboardWidgetSelected.
        /// </summary>
        public void PlaceholderSelected()
        {
            OnPlaceholderSelected?.Invoke();
            var selectedDashboardWidget = NextDashboardWidgets.FirstOrDefault();
            if (selectedDashboardWidget != null)
            {
                NextDashboardWidgets.RemoveAt(0); 
            }
            SelectedDashboardWidget = selectedDashboardWidget;
        }
    }
}
