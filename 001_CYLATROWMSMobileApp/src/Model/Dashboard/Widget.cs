/*
 * Keeps a dashboard widget's visibility and its grid position and span. Each value is saved in
 * storage under StorageKey plus a fixed suffix and read back in LoadFromStorage. Two widgets are
 * equal when their storage keys match.
 */
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Model.Dashboard
{
    public class Widget : ObservableObject
    {
        #region Keys

        private const string VisibilityKey = "Visibility";
        private const string ColumnKey = "Column";
        private const string ColumnSpanKey = "ColumnSpan";
        private const string RowKey = "Row";
        private const string RowSpanKey = "RowSpan";

        #endregion Keys

        #region Fields

        private readonly int defaultColumnValue;
        private readonly int defaultRowValue;

        private bool visibility;
        private int column;
        private int columnSpan;
        private int row;
        private int rowSpan;

        #endregion Fields

        #region Init

        /// <summary>
        /// Only records the values; the stored layout takes effect once LoadFromStorage runs.
        /// </summary>
        public Widget(IStorage storage, string storageKey, int defaultColumnValue, int defaultRowValue)
        {
            Storage = storage;
            StorageKey = storageKey;
            this.defaultColumnValue = defaultColumnValue;
            this.defaultRowValue = defaultRowValue;
        }

        #endregion Init

        #region Properties

        public bool Visibility
        {
            get => visibility;
            set
            {
                Set(ref visibility, value, false, nameof(Visibility));

                // Saved on every set, even when the value is unchanged, unlike the grid values
                // below.
                Storage.SaveBool($"{StorageKey}{VisibilityKey}", value);
            }
        }

        public int Column
        {
            get => column;
            set
            {
                // Saved only when Set reports a change; StorageKey "Picks" gives the key
                // "PicksColumn".
                if (Set(ref column, value, false, nameof(Column)))
                    Storage.SaveInt($"{StorageKey}{ColumnKey}", value);
            }
        }

        public int ColumnSpan
        {
            get => columnSpan;
            set
            {
                if (Set(ref columnSpan, value, false, nameof(ColumnSpan)))
                    Storage.SaveInt($"{StorageKey}{ColumnSpanKey}", value);
            }
        }

        public int Row
        {
            get => row;
            set
            {
                if (Set(ref row, value, false, nameof(Row)))
                    Storage.SaveInt($"{StorageKey}{RowKey}", value);
            }
        }

        public int RowSpan
        {
            get => rowSpan;
            set
            {
                if (Set(ref rowSpan, value, false, nameof(RowSpan)))
                    Storage.SaveInt($"{StorageKey}{RowSpanKey}", value);
            }
        }

        public string StorageKey { get; }

        protected IStorage Storage { get; }

        #endregion Properties

        #region Methods

        public virtual void LoadFromStorage()
        {
            // Visibility is written to the field, skipping its setter and the save, and defaults
            // to true. The grid values go through their setters, so each is saved back when Set
            // reports a change. Spans default to 1, and column and row default to the
            // constructor's values.
            visibility = Storage.LoadBool($"{StorageKey}{VisibilityKey}", true);
            Column = Storage.LoadInt($"{StorageKey}{ColumnKey}", defaultColumnValue);
            ColumnSpan = Storage.LoadInt($"{StorageKey}{ColumnSpanKey}", 1);
            Row = Storage.LoadInt($"{StorageKey}{RowKey}", defaultRowValue);
            RowSpan = Storage.LoadInt($"{StorageKey}{RowSpanKey}", 1);
        }

        /// <summary>
        /// Equality depends on StorageKey alone, whatever the layout, so two widgets with null keys
        /// are also equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Widget otherWidget)
                return StorageKey == otherWidget.StorageKey;

            return false;
        }

        #endregion Methods
    }
}
