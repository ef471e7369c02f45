/*
 * Shows or dismisses a progress indicator; text, cancel label and cancel callback are all optional
 * and default to null.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IProgressPresenter
    {
        void Show(string text = null, string cancel = null, Action cancelAction = null);
        void Dismiss();
    }
}
