/*
 * Request yielding a Vorgabe for ArtikelId, where the place is set through SetVorgabe, either as a
 * name string or as a WarenLagerBereich.
 */
using CYLATRO.WMS.MobileApp.Model.Vorgabe;
using CYLATRO.WMS.MobileApp.Model.WarenLagerBereich;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Informationen
{
    public interface IChangeVorgabeplatzServiceRequest : IServiceObjectRequest<Vorgabe>
    {
        int ArtikelId { get; set; }

        void SetVorgabe(string lagerPlatzName);
        void SetVorgabe(WarenLagerBereich warenLagerBereich);
    }
}
