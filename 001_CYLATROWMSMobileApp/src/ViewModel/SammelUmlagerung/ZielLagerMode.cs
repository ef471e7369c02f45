/*
 * Two modes, DirektUmlagern (0) and Streckenlager (1), valued by declaration order.
 */
namespace CYLATRO.WMS.MobileApp.ViewModel.SammelUmlagerung
{
    public enum ZielLagerMode
    {
        DirektUmlagern,
        Streckenlager
    }
}
