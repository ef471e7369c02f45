/*
 * A widget that adds a stored widget type to the layout values the base Widget keeps in storage.
 * Setting WidgetType writes it as an integer under the widget's storage key followed by the fixed
 * "WidgetType" suffix. LoadFromStorage first lets the base class load its own values and then
 * reads the type back, falling back to the default passed to the constructor.
 */
using CYLATRO.WMS.MobileApp.Service;

namespace CYLATRO.WMS.MobileApp.Model.Dashboard
{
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
                // Storage is written only when Set returns true, so a value that Set does not
                // accept is never saved.
                if (Set(ref widgetType, value, false, WidgetTypeKey))
                {
                    Storage.SaveInt($"{StorageKey}{WidgetTypeKey}", (int) value);
                }
            }
        }

        public override void LoadFromStorage()
        {
            base.LoadFromStorage();

            // Nothing saved yet gives the default type.
            var typeInInt = Storage.LoadInt($"{StorageKey}{WidgetTypeKey}", (int) defaultWidgetTypeValue);
            // Assigns the field rather than the property, so loading does not run the setter and
            // write the value straight back to storage.
            widgetType = (WidgetType) typeInInt;
        }
    }
}
