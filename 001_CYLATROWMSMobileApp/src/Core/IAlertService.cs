/*
 * Same alert overloads as the presenter, but cancel callbacks default to null so callers may omit
 * them.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IAlertService
    {
        void DisplayAlert(string title, string message, string cancel, Action cancelAction = null);
        void DisplayAlert(string title, string message, string accept, Action acceptAction, string cancel, Action cancelAction = null);
    }
}
