/*
 * Extends a dashboard widget with a list visibility flag, an interval number and a time step. Each
 * is saved in storage under the widget's key plus a fixed suffix. LoadFromStorage reads them back
 * and sets the fields directly, without saving.
 */
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Model.Dashboard
{
    public class DateTimeWidget : Widget
    {
        #region Keys

        private const string ListVisibilityKey = "ListVisibility";
        private const string IntervalKey = "Interval";
        private const string StepKey = "Step";

        #endregion Keys

        #region Fields

        private readonly int defaultIntervalValue;
        private readonly TimeInterval defaultStepValue;

        private bool listVisibility;

        private int interval;

        private TimeInterval step;

        #endregion Fields

        #region Init

        public DateTimeWidget(IStorage storage, string storageKey, int defaultColumnValue, int defaultRowValue,
            int defaultIntervalValue, TimeInterval defaultStepValue) : base(storage, storageKey, defaultColumnValue, defaultRowValue)
        {
            this.defaultIntervalValue = defaultIntervalValue;
            this.defaultStepValue = defaultStepValue;
        }

        #endregion Init

        #region Properties

        public bool ListVisibility
        {
            get => listVisibility;
            set
            {
                Set(ref listVisibility, value, false, nameof(ListVisibility));

                // Saved on every set, whether the value changed or not. The key is StorageKey plus
                // "ListVisibility", so StorageKey "Picks" gives "PicksListVisibility".
                Storage.SaveBool($"{StorageKey}{ListVisibilityKey}", value);
            }
        }

        public int Interval
        {
            get => interval;
            set
            {
                Set(ref interval, value, false, nameof(Interval));

                Storage.SaveInt($"{StorageKey}{IntervalKey}", value);
            }
        }

        public TimeInterval Step
        {
            get => step;
            set
            {
                // Saved only when Set reports a change, and stored as the enum's int value.
                if (Set(ref step, value, false, nameof(Step)))
                    Storage.SaveInt($"{StorageKey}{StepKey}", (int)value);
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Until this runs, the fields hold false, 0 and the enum's zero value rather than the
        /// stored or default values.
        /// </summary>
        public override void LoadFromStorage()
        {
            base.LoadFromStorage();

            listVisibility = Storage.LoadBool($"{StorageKey}{ListVisibilityKey}", false);
            interval = Storage.LoadInt($"{StorageKey}{IntervalKey}", defaultIntervalValue);
            var loadStep = Storage.LoadInt($"{StorageKey}{StepKey}", 0);
            // A stored 0 means nothing was saved, so the constructor's defaultStepValue is used.
            // Any other number is cast back to TimeInterval without checking that it names a
            // member.
            step = (TimeInterval) (loadStep == 0 ? (int) defaultStepValue : loadStep);
        }

        #endregion Methods
    }
}
