/*
 * Chooses each slide's template by position: the item at index N in the presenter's items gets the
 * Nth constructor template.
 */
using Xamarin.Forms;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    public class SlideDataTemplateSelector : DataTemplateSelector
    {
        public SlideDataTemplateSelector(params DataTemplate[] dataTemplates)
        {
            this.dataTemplates = dataTemplates;
        }

        private readonly DataTemplate[] dataTemplates;

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The container must be a RadSlideViewPresenter whose ItemsSource is an IList, with at
            // least as many templates as items.
            int position = ((System.Collections.IList)((Telerik.XamarinForms.Primitives.RadSlideViewPresenter)container).ItemsSource).IndexOf(item);
            return this.dataTemplates[position];
        }
    }
}
