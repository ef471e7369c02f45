/*
 * Creates Xamarin.Forms views lazily and attaches or detaches them in a container as a view
 * model's visibility flag changes. OnDemandView subscribes to the model's PropertyChanged event;
 * when the named flag property changes it asks ViewIsVisible, builds the view once through
 * ViewFactory and ViewConfiguration, binds it to the model and calls the subclass's AddView, or
 * calls RemoveView when hidden. OnDemandViewController hands one model to several such views, and
 * its static factories configure the Grid and Stack variants for specific screens.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using CYLATRO.WMS.MobileApp.ViewModel.Kommissionierung;
using CYLATRO.WMS.MobileApp.ViewModel.BoxenFuellen;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls
{
    /// <summary>
    /// Exposes only a setter, so a controller can hand a model to views whose TView types differ.
    /// </summary>
    public interface IOnDemandView<TViewModel> where TViewModel : INotifyPropertyChanged
    {
        TViewModel ViewModel { set; }
    }

    public abstract class OnDemandView<TView, TViewModel> : IOnDemandView<TViewModel>
        where TView : View, new() 
        where TViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Attachment is judged by comparing View.Parent with this container.
        /// </summary>
        private readonly View container;
        private TViewModel viewModel;

        /// <summary>
        /// The default relies on the new() constraint to call the parameterless constructor.
        /// </summary>
        public Func<TView> ViewFactory { get; set; } = () => new TView();
        public Action<TView> ViewConfiguration { get; set; } = view => { };

        /// <summary>
        /// The default returns false, so no view is ever created until this is replaced.
        /// </summary>
        public Func<TViewModel, bool> ViewIsVisible { get; set; } = viewModel => false;

        protected OnDemandView(View container)
        {
            this.container = container ?? throw new ArgumentNullException(nameof(container));
        }

        /// <summary>
        /// Placing the view into the container and taking it out is left to subclasses;
        /// UpdateVisibility calls these only after checking View.Parent.
        /// </summary>
        protected abstract void AddView();
        protected abstract void RemoveView();

        public TView View { get; private set; }

        /// <summary>
        /// Only change notifications whose PropertyName equals this value trigger UpdateVisibility;
        /// if it is left null, no notification matches.
        /// </summary>
        public string ViewModelIsVisiblePropertyName { get; set; }

        /// <summary>
        /// When true, a view that has been added stays in the container even after ViewIsVisible
        /// turns false.
        /// </summary>
        public bool DoNotRemove { get; set; }

        public TViewModel ViewModel
        {
            get => viewModel;
            // The old model is unsubscribed first so it stops driving this view; the view is
            // updated for the new model's current state before subscribing. Assigning null leaves
            // any attached view in place.
            set
            {
                if (viewModel != null)
                {
                    viewModel.PropertyChanged -= OnViewModelPropertyChanged;
                }
                viewModel = value;
                if (viewModel != null)
                {
                    UpdateVisibility();
                    viewModel.PropertyChanged += OnViewModelPropertyChanged;
                }

            }
        }

        /// <summary>
        /// Creates the view at most once and reuses it. For example, flag true with no view
        /// creates, configures and adds it; flag false with the view in the container removes it; a
        /// second true adds the same instance again.
        /// </summary>
        public void UpdateVisibility()
        {
            if (ViewModel == null)
            {
                return;
            }

            if (ViewIsVisible(ViewModel))
            {
                if (View == null)
                {
                    View = ViewFactory();
                    ViewConfiguration(View);
                }
                // BindingContext is set each time the view is attached, so a re-added view is
                // bound to the model current at that moment.
                if (View.Parent != container)
                {
                    View.BindingContext = ViewModel;
                    AddView();
                }
            }
            else if (View != null && View.Parent == container && !DoNotRemove)
            {
                RemoveView();
            }
        }

        /// <summary>
        /// Other property changes on the model are ignored.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName.Equals(ViewModelIsVisiblePropertyName))
            {
                UpdateVisibility();
            }
        }
    }

    /// <summary>
    /// Keeps no logic of its own beyond fanning one model out to every view passed in.
    /// </summary>
    public class OnDemandViewController<TViewModel> where TViewModel : INotifyPropertyChanged
    {
        private readonly IOnDemandView<TViewModel>[] views;
        private TViewModel viewModel;

        public OnDemandViewController(params IOnDemandView<TViewModel>[] views)
        {
            this.views = views;
        }

        /// <summary>
        /// Each view receives the same model in the order the views were given to the constructor.
        /// </summary>
        public TViewModel ViewModel
        {
            get => viewModel;
            set
            {
                viewModel = value;
                foreach (var view in views)
                {
                    view.ViewModel = value;
                }
            }
        }

        /// <summary>
        /// The two numpad parts occupy consecutive grid rows: with verticalNumPadRow = 2 the
        /// vertical numpad sits in row 2 spanning two columns and the extra row in row 3 spanning
        /// three. Each part follows its own flag on the model.
        /// </summary>
        public static OnDemandViewController<MengenEingabeViewModel> CreateNumPadController(
            Grid container,
            int verticalNumPadRow)
        {
            var verticalNumPadView = new GridOnDemandView<ArtikelEingabeVerticalNumPad, MengenEingabeViewModel>(container)
            {
                ViewConfiguration = view => view.Margin = 1,
                ViewIsVisible = viewModel => viewModel.IsMengenEingabeVerticalNumPadVisible,
                ViewModelIsVisiblePropertyName = nameof(MengenEingabeViewModel.IsMengenEingabeVerticalNumPadVisible),
                Row = verticalNumPadRow,
                Column = 0,
                ColumnSpan = 2
            };

            var additionalNumPadRow = new GridOnDemandView<ArtikelEingabeNumPadRow, MengenEingabeViewModel>(container)
            {
                ViewConfiguration = view => view.Margin = 1,
                ViewIsVisible = viewModel => viewModel.IsAdditionalMengeNumPadRowVisible,
                ViewModelIsVisiblePropertyName = nameof(MengenEingabeViewModel.IsAdditionalMengeNumPadRowVisible),
                Row = verticalNumPadRow + 1,
                Column = 0,
                ColumnSpan = 3
            };

            return new OnDemandViewController<MengenEingabeViewModel>(
                verticalNumPadView,
                additionalNumPadRow
            );
        }

        public static OnDemandViewController<MengenBestaetigungViewModel> CreateMengenBestaetigungController(
            Grid container)
        {
            var mengenBestaetigungView = new GridOnDemandView<StackLayout, MengenBestaetigungViewModel>(container)
            {
                ViewFactory = () =>
                {
                    var stackLayout = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand
                    };
                    // A dynamic resource is used, so the style is looked up by key from resources
                    // rather than set directly.
                    stackLayout.SetDynamicResource(VisualElement.StyleProperty, "ContainerInlinePage");

                    var mengenBestaetigung = new MengenBestaetigung
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                    };
                    stackLayout.Children.Add(mengenBestaetigung);

                    return stackLayout;
                },
                ViewIsVisible = viewModel => viewModel.IsVisible,
                ViewModelIsVisiblePropertyName = nameof(MengenBestaetigungViewModel.IsVisible)
            };

            return new OnDemandViewController<MengenBestaetigungViewModel>(
                mengenBestaetigungView
            );
        }

        /// <summary>
        /// Same structure as the quantity confirmation, wrapping BoxenBestaetigung and driven by
        /// the model's IsVisible.
        /// </summary>
        public static OnDemandViewController<BoxenBestaetigungViewModel> CreateBoxenBestaetigungController(
            Grid container)
        {
            var mengenBestaetigungView = new GridOnDemandView<StackLayout, BoxenBestaetigungViewModel>(container)
            {
                ViewFactory = () =>
                {
                    var stackLayout = new StackLayout
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand
                    };
                    stackLayout.SetDynamicResource(VisualElement.StyleProperty, "ContainerInlinePage");

                    var mengenBestaetigung = new BoxenBestaetigung
                    {
                        VerticalOptions = LayoutOptions.FillAndExpand,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                    };
                    stackLayout.Children.Add(mengenBestaetigung);

                    return stackLayout;
                },
                ViewIsVisible = viewModel => viewModel.IsVisible,
                ViewModelIsVisiblePropertyName = nameof(BoxenBestaetigungViewModel.IsVisible)
            };

            return new OnDemandViewController<BoxenBestaetigungViewModel>(
                mengenBestaetigungView
            );
        }

        /// <summary>
        /// Because DoNotRemove is set, the entry view is created and added on the first visible
        /// state and never removed afterward; hiding is then done by the IsVisible binding set in
        /// ViewConfiguration.
        /// </summary>
        public static OnDemandViewController<IArtikelEingabeViewModel> CreateArtikelEingabeController(
            StackLayout stackLayout,
            int stackPosition)
        {
            var container = new StackOnDemandView<ArtikelEingabe, IArtikelEingabeViewModel>(stackLayout)
            {
                ViewConfiguration = artikelEingabe =>
                {
                    // The binding path resolves against the BindingContext that UpdateVisibility
                    // sets to the view model before AddView.
                    artikelEingabe.SetBinding(VisualElement.IsVisibleProperty, nameof(IArtikelEingabeViewModel.IsVisible));
                },
                ViewIsVisible = viewModel => viewModel.IsVisible,
                ViewModelIsVisiblePropertyName = nameof(IArtikelEingabeViewModel.IsVisible),
                Position = stackPosition,
                DoNotRemove = true
            };

            return new OnDemandViewController<IArtikelEingabeViewModel>(
                container
            );
        }
    }
}
