/*
 * Holds a settable BaseViewModel and is IDisposable, so owners dispose it when done.
 */
using System;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IViewModelContainer : IDisposable
    {
        BaseViewModel CoreViewModel { get; set; }
    }
}
