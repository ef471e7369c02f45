namespace CYLATRO.WMS.MobileApp.Service.Requests.Artikelzustand
{
    /// <summary>
    /// Articles with their condition on one place, searched by keyword.
    /// </summary>
    public interface IFindArtikelWithZustandAufWarenLagerPlatzByKeywordServiceRequest : IFindArtikelWithZustandAufWarenLagerPlatzServiceRequest
    {
    }
}
