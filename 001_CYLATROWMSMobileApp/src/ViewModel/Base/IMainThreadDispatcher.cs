/*
 * Accepts an Action to run, and the void return means callers get no result back from Invoke.
 */
using System;

namespace CYLATRO.WMS.MobileApp.ViewModel.Base
{
    public interface IMainThreadDispatcher
    {
        void Invoke(Action action);
    }
}
