/*
 * Contract for alerts with a cancel button, or accept and cancel buttons, each with a callback.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IAlertPresenter
    {
        void DisplayAlert(string title, string message, string cancel, Action cancelAction);
        void DisplayAlert(string title, string message, string accept, Action acceptAction, string cancel, Action cancelAction);
    }
}
