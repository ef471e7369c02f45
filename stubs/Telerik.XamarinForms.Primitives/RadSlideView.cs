// Stand-in for Telerik.XamarinForms.Primitives.RadSlideView (Telerik UI for Xamarin): shows the
// item at SelectedIndex through ItemTemplateSelector or ItemTemplate, with the item as binding
// context, and raises SlidedToIndex when the index changes. No rendering, swiping or indicators.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Telerik.XamarinForms.Primitives.SlideView;
using Xamarin.Forms;

namespace Telerik.XamarinForms.Primitives
{
    /// <summary>
    /// Any change to ItemsSource, to the collection behind it, to either template or to
    /// SelectedIndex rebuilds the one visible slide: the selector (given the presenter as
    /// container) or else ItemTemplate creates the view, and the item becomes its binding context.
    /// An index outside the items leaves the slide empty. Unlike the Telerik control, nothing can
    /// be swiped, so SlidedToIndex follows only a SelectedIndex set by code or binding, and
    /// ShowIndicators has no effect.
    /// </summary>
    public class RadSlideView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(RadSlideView), propertyChanged: OnItemsSourceChanged);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(RadSlideView), propertyChanged: OnSlideChanged);

        public static readonly BindableProperty ItemTemplateSelectorProperty =
            BindableProperty.Create(nameof(ItemTemplateSelector), typeof(DataTemplateSelector), typeof(RadSlideView), propertyChanged: OnSlideChanged);

        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(RadSlideView), 0, BindingMode.TwoWay, propertyChanged: OnSelectedIndexChanged);

        public static readonly BindableProperty ShowIndicatorsProperty =
            BindableProperty.Create(nameof(ShowIndicators), typeof(bool), typeof(RadSlideView), true);

        private readonly RadSlideViewPresenter presenter = new RadSlideViewPresenter();

        public RadSlideView()
        {
            Content = presenter;
        }

        public event EventHandler<SlideViewSlidedToIndexEventArgs> SlidedToIndex;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public DataTemplateSelector ItemTemplateSelector
        {
            get => (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty);
            set => SetValue(ItemTemplateSelectorProperty, value);
        }

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public bool ShowIndicators
        {
            get => (bool)GetValue(ShowIndicatorsProperty);
            set => SetValue(ShowIndicatorsProperty, value);
        }

        private static void OnItemsSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var slideView = (RadSlideView)bindable;
            if (oldValue is INotifyCollectionChanged oldItems)
            {
                oldItems.CollectionChanged -= slideView.OnItemsChanged;
            }
            if (newValue is INotifyCollectionChanged newItems)
            {
                newItems.CollectionChanged += slideView.OnItemsChanged;
            }
            slideView.ShowSelectedSlide();
        }

        private static void OnSlideChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((RadSlideView)bindable).ShowSelectedSlide();
        }

        private static void OnSelectedIndexChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var slideView = (RadSlideView)bindable;
            slideView.ShowSelectedSlide();
            slideView.SlidedToIndex?.Invoke(slideView, new SlideViewSlidedToIndexEventArgs((int)newValue));
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ShowSelectedSlide();
        }

        /// <summary>
        /// The selector gets the presenter as container; without a template the slide stays empty.
        /// </summary>
        private void ShowSelectedSlide()
        {
            presenter.ItemsSource = ItemsSource;
            var items = ItemsSource?.Cast<object>().ToList();
            if (items == null || SelectedIndex < 0 || SelectedIndex >= items.Count)
            {
                presenter.Content = null;
                return;
            }

            var item = items[SelectedIndex];
            var template = ItemTemplateSelector?.SelectTemplate(item, presenter) ?? ItemTemplate;
            var content = template?.CreateContent();
            var view = content as View ?? (content as ViewCell)?.View;
            if (view != null)
            {
                view.BindingContext = item;
            }
            presenter.Content = view;
        }
    }
}
