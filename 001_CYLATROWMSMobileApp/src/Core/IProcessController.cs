/*
 * Controls a process through start, pause, resume, terminate and finish; OnFinished hands
 * listeners the controller plus a result object, OnTerminated only the controller.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Core
{
    public interface IProcessController
    {
        event Action<IProcessController, object> OnFinished;
        event Action<IProcessController> OnTerminated;

        void Start();
        void Pause();
        void Resume();
        void Terminate();
        void Finish(object result);
    }
}
