using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Model.Dashboard
{
    /// <summary>
    /// Widget whose display type is stored alongside its position.
    /// </summary>
    public class CategoryWidget : Widget
    {
        private readonly WidgetType defaultWidgetTypeValue;

        private WidgetType widgetType;

        public CategoryWidget(IStorage storage, string storageKey, int defaultColumnValue,
            int defaultRowValue, WidgetType defaultWidgetTypeValue) 
            : base(storage, storageKey, defaultColumnValue, defaultRowValue)
        {
            this.defaultWidgetTypeValue = defaultWidgetTypeValue;
        }

        private const string WidgetTypeKey = "WidgetType";

        public WidgetType WidgetType
        {
            get => widgetType;
            set
            {
                // Saves only when the value really changed.
                if (Set(ref widgetType, value, false, WidgetTypeKey))
                {
                    Storage.SaveInt($"{StorageKey}{WidgetTypeKey}", (int) value);
                }
            }
        }

        public override void LoadFromStorage()
        {
            base.LoadFromStorage();

            // A stored 0 means nothing saved yet, so the default type is used; the real enum value
            // 0 can therefore never be restored.
            var typeInInt = Storage.LoadInt($"{StorageKey}{WidgetTypeKey}", 0);
            // Sets the field directly so that loading raises no change and saves nothing again.
            widgetType = typeInInt == 0 ? defaultWidgetTypeValue : (WidgetType) typeInInt;
        }
    }
}
