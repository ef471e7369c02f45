/*
 * Show, Dismiss and IsShowingProgress each take a string identifier, so callers name which
 * progress display they act on; the other Show arguments default to null.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IProgressService
    {
        void Show(string identifier, string text = null, string cancel = null, Action cancelAction = null);
        void Dismiss(string identifier);
        bool IsShowingProgress(string identifier);
    }
}
