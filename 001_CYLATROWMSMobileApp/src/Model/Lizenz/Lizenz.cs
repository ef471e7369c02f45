/*
 * License data: an Active flag, an optional expiry time and an integer Limited.
 */
using System;

namespace CYLATRO.WMS.MobileApp.Model.Lizenz
{
    public class Lizenz : ObservableObject
    {
        public bool Active { get; set; }

        public DateTime? Exprires { get; set; }

        public int Limited { get; set; }
    }
}
