/*
 * List entry for a mobile server, whose display title is built from that server.
 */
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Startup
{
    public class MobileServerViewModel : BaseViewModel
    {
        private MobileServer mobileServer;

        public MobileServerViewModel(IBaseViewModelParams parameters) : base(parameters)
        {
        }

        public string Title { get; set; }

        public MobileServer MobileServer
        {
            get => mobileServer;
            set
            {
                // Title becomes "Name (Url)" only when a non-null server is newly set. An entry
                // without a server keeps whatever Title was assigned to it.
                if (Set(ref mobileServer, value)
                    && value != null)
                {
                    Title = $"{value.Name} ({value.Url})";
                }
            }
        }
    }
}
