/*
 * Declares editing of one mobile server entry: the entry in process, a request object for testing
 * its address, and calls to save the entry or run the test.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Service.Requests.Authorization;
using System.ComponentModel;

namespace CYLATRO.WMS.MobileApp.Domain
{
    public interface IMobileServerDomain : IDomainModel, INotifyPropertyChanged
    {
        MobileServer MobileServerInProcess { get; set; }
        /// <summary>
        /// Settable, so a different ITestIpServiceRequest can be assigned.
        /// </summary>
        ITestIpServiceRequest TestIpServiceRequest { get; set; }
        void SaveMobileServerInProcess();
        void TestUrl();
    }
}
