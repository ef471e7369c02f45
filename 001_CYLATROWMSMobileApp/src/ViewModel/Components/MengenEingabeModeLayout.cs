/*
 * Two three-value enums whose implicit values are 0, 1 and 2; the first member of each is the
 * default, and reordering the members changes their numbers.
 */
using CYLATRO.WMS.MobileApp.Core;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.ViewModel.Base;
using CYLATRO.WMS.MobileApp.ViewModel.Base.Formatter;

using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.ViewModel.Components
{
    public enum MengenEingabeMode
    {
        Manual,
        Locked,
        List
    }

    public enum MengenEingabeLayout
    {
        Layout1,
        Layout2,
        Layout3
    }
}
