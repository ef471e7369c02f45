/*
 * Two enums with implicit values: SearchTypeId runs from 0 to 2 and SearchOptionId from 0 to 1.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.ViewModel.Base;

namespace CYLATRO.WMS.MobileApp.ViewModel.Info.BaseViewModels
{
    public enum SearchTypeId
    {
        Artikel,
        Box,
        Lagerplatz
    }

    public enum SearchOptionId
    {
        Enthaelt,
        Gleich
    }
}
