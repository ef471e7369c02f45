/*
 * Builds an article input control whose optional rows (comment, MHD/charge combination picker,
 * charge, MHD date with a "..." button, and edit controls) are handed to OnDemandViewController
 * instances. Each row comes with a visibility predicate and the name of the view model property
 * that reports visibility changes. The constructor creates one controller for the article rows and
 * one for a quantity num pad at grid row 5. When the binding context changes, the control casts it
 * to its view model and passes it, or its nested quantity view model, to both controllers. Focus
 * ids get an optional prefix, and the MHD button sends the current MHD value through
 * MessagingCenter.
 */
using System;
using CYLATRO.WMS.MobileApp.ViewModel.Components;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.CustomControls {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArtikelEingabe : ContentView {
        /// <summary>
        /// Message name used by Mhd_Button_OnClicked; subscribers must use this string with sender
        /// type ArtikelEingabe to receive the MHD value.
        /// </summary>
        public const string DateInputMessage = "DateInput";

        /// <summary>
        /// Created in the constructor; its ViewModel is replaced on every binding context change.
        /// </summary>
        private OnDemandViewController<IArtikelEingabeViewModel> artikelEingabeOnDemandViewController;
        /// <summary>
        /// Receives the nested MengenEingabeViewModel, so it gets null whenever ViewModel is null.
        /// </summary>
        private OnDemandViewController<MengenEingabeViewModel> mengenEingabeOnDemandViewController;

        public ArtikelEingabe() {
            // Must run before the setup methods, because InputGrid and InputStack are assigned
            // here from the XAML and are passed into the on-demand views.
            InitializeComponent();
            SetupArtikelEingabeOnDemandViews();
            SetupMengenEingabeOnDemandViews();
        }

        /// <summary>
        /// Prepended by GetFocusId; it affects ArtikelNummerEntry at the next binding context
        /// change and the dynamic rows whenever their configuration runs.
        /// </summary>
        public string FocusIdPrefix { get; set; }
        /// <summary>
        /// Null when the binding context is missing or not an IArtikelEingabeViewModel.
        /// </summary>
        public IArtikelEingabeViewModel ViewModel { get; private set; }

        protected override void OnBindingContextChanged() {
            base.OnBindingContextChanged();

            // The as cast yields null for any other type, and the lines below handle that with
            // null-conditional access.
            ViewModel = BindingContext as IArtikelEingabeViewModel;
            // Recomputed on each binding context change so that a FocusIdPrefix assigned after
            // construction is still applied; the nameof yields just "ArtikelNummer".
            ArtikelNummerEntry.FocusId = GetFocusId(nameof(ArtikelEingabeViewModel<,>.ArtikelNummer));

            // ViewModel is assigned before the controllers get it, because several
            // ViewConfiguration lambdas read this field (for example CommentTitle) instead of
            // their argument.
            artikelEingabeOnDemandViewController.ViewModel = ViewModel;
            mengenEingabeOnDemandViewController.ViewModel = ViewModel?.MengenEingabeViewModel;
        }

        private void SetupArtikelEingabeOnDemandViews() {
            // Each pair puts a title label in column 0 and an input in column 1 of the same row,
            // with the same predicate, so label and input share one visibility condition; rows 1
            // to 4 are used here and row 5 is left for the num pad.
            var onDemandViews = new IOnDemandView<IArtikelEingabeViewModel>[] {
                //Comment
                new GridOnDemandView<Label, IArtikelEingabeViewModel>(InputGrid) {
                    ViewConfiguration = label => {
                        // The title is copied once rather than bound, and ViewModel must be
                        // non-null at the moment this configuration runs.
                        label.Text = ViewModel.CommentTitle;
                        label.SetDynamicResource(StyleProperty, "InputContainerTitleLabel");
                    },
                    ViewIsVisible = viewModel => viewModel.IsCommentVisible,
                    ViewModelIsVisiblePropertyName = nameof(IArtikelEingabeViewModel.IsCommentVisible),
                    Row = 1,
                    Column = 0
                },
                new GridOnDemandView<DefaultEntry, IArtikelEingabeViewModel>(InputGrid) {
                    ViewConfiguration = entry => {
                        // The bindings below use plain property paths, so they resolve against the
                        // binding context the entry inherits from its parent layout.
                        entry.FocusId = GetFocusId(nameof(IArtikelEingabeViewModel.Comment));
                        entry.VerticalOptions = LayoutOptions.Center;
                        entry.AutomationId = "CommentEntry";
                        entry.SetDynamicResource(StyleProperty, "InputContainerValueEntry");
                        entry.SetBinding(Entry.TextProperty, nameof(IArtikelEingabeViewModel.Comment));
                        // Pressing the keyboard's completion key runs SubmitArtikelCommand; the
                        // charge and MHD entries use the same command.
                        entry.SetBinding(DefaultEntry.CompletedCommandProperty, nameof(IArtikelEingabeViewModel.SubmitArtikelCommand));
                    },
                    ViewIsVisible = viewModel => viewModel.IsCommentVisible,
                    ViewModelIsVisiblePropertyName = nameof(IArtikelEingabeViewModel.IsCommentVisible),
                    Row = 1,
                    Column = 1
                },

                //MHDCharge Combination
                new GridOnDemandView<Label, IArtikelEingabeViewModel>(InputGrid) {
                    ViewConfiguration = label => {
                        label.SetDynamicResource(StyleProperty, "InputContainerTitleLabel");
                        // Unlike the comment, charge and MHD titles, this title is bound, so it
                        // follows changes in the view model.
                        label.SetBinding(Label.TextProperty, nameof(IArtikelEingabeViewModel.MhdChargeCombinationTitle));
                    },
                    ViewIsVisible = viewModel => viewModel.IsMhdChargeCombinationPickerVisible,
                    ViewModelIsVisiblePropertyName = nameof(IArtikelEingabeViewModel.IsMhdChargeCombinationPickerVisible),
                    Row = 2,
                    Column = 0
                },
                new GridOnDemandView<DefaultPicker, IArtikelEingabeViewModel>(InputGrid) {
                    ViewConfiguration = picker => {
                        picker.FocusId = GetFocusId(nameof(IArtikelEingabeViewModel.ValidMhdChargeCombinationViewModels));
                        picker.VerticalOptions = LayoutOptions.Center;
                        picker.AutomationId = "MhdChargeCombinationPicker";
                        // Each combination item is displayed by its Title property.
                        picker.ItemDisplayBinding = new Binding(nameof(MhdChargeCombinationViewModel<>.Title));
                        picker.SetDynamicResource(StyleProperty, "InputContainerValuePicker");
                        picker.SetBinding(Picker.TitleProperty, nameof(IArtikelEingabeViewModel.MhdChargeCombinationTitle));
                        picker.SetBinding(Picker.ItemsSourceProperty, nameof(IArtikelEingabeViewModel.ValidMhdChargeCombinationViewModels));
                        // Picker.SelectedItem binds two-way by default, so a user selection is
                        // written back to SelectedMhdChargeCombination.
                        picker.SetBinding(Picker.SelectedItemProperty, nameof(IArtikelEingabeViewModel.SelectedMhdChargeCombination));
                    },
                    ViewIsVisible = viewModel => viewModel.IsMhdChargeCombinationPickerVisible,
                    ViewModelIsVisiblePropertyName = nameof(IArtikelEingabeViewModel.IsMhdChargeCombinationPickerVisible),
                    Row = 2,
                    Column = 1
                },

                //Charge
                new GridOnDemandView<Label, IArtikelEingabeViewModel>(InputGrid) {
                    ViewConfiguration = label => {
                        // Copied once from the view model field, like the comment title.
                        label.Text = ViewModel.ChargeTitle;
                        label.SetDynamicResource(StyleProperty, "InputContainerTitleLabel");
                    },
                    ViewIsVisible = viewModel => viewModel.IsChargeVisible,
                    ViewModelIsVisiblePropertyName = nameof(IArtikelEingabeViewModel.IsChargeVisible),
                    Row = 3,
                    Column = 0
                },
                new GridOnDemandView<DefaultEntry, IArtikelEingabeViewModel>(InputGrid) {
                    ViewConfiguration = entry => {
                        entry.FocusId = GetFocusId(nameof(IArtikelEingabeViewModel.Charge));
                        entry.VerticalOptions = LayoutOptions.Center;
                        entry.AutomationId = "ChargeEntry";
                        entry.SetDynamicResource(StyleProperty, "InputContainerValueEntry");
                        entry.SetBinding(Entry.TextProperty, nameof(IArtikelEingabeViewModel.Charge));
                        entry.SetBinding(DefaultEntry.CompletedCommandProperty, nameof(IArtikelEingabeViewModel.SubmitArtikelCommand));
                    },
                    ViewIsVisible = viewModel => viewModel.IsChargeVisible,
                    ViewModelIsVisiblePropertyName = nameof(IArtikelEingabeViewModel.IsChargeVisible),
                    Row = 3,
                    Column = 1
                },

                //MHD
                new GridOnDemandView<Label, IArtikelEingabeViewModel>(InputGrid) {
                    ViewConfiguration = label => {
                        // Copied once from the view model field, like the comment title.
                        label.Text = ViewModel.MhdTitle;
                        label.SetDynamicResource(StyleProperty, "InputContainerTitleLabel");
                    },
                    ViewIsVisible = viewModel => viewModel.IsMhdVisible,
                    ViewModelIsVisiblePropertyName = nameof(IArtikelEingabeViewModel.IsMhdVisible),
                    Row = 4,
                    Column = 0
                },
                new GridOnDemandView<StackLayout, IArtikelEingabeViewModel>(InputGrid) {
                    ViewFactory = () =>
                    {
                        // A factory is used here instead of a configuration, because this cell
                        // combines an entry and a button; the BindingContext is the ViewModel
                        // captured when the factory runs.
                        var inputStack = new StackLayout {
                            Orientation = StackOrientation.Horizontal,
                            VerticalOptions = LayoutOptions.Center,
                            Spacing = 1,
                            BindingContext = ViewModel
                        };

                        // Style applies to the surrounding stack, not to the entry inside it.
                        inputStack.SetDynamicResource(StyleProperty, "InputContainerValueStack");

                        // Its focus id is derived from MhdText, so it follows the same prefix rule
                        // as the other inputs.
                        var entry = new DefaultEntry {
                            FocusId = GetFocusId(nameof(ArtikelEingabeViewModel<,>.MhdText)),
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.FillAndExpand,
                            AutomationId = "MhdEntry",
                            BindingContext = ViewModel
                        };
                        // The placeholder is bound, so it can change with the view model.
                        entry.SetBinding(Entry.PlaceholderProperty, nameof(IArtikelEingabeViewModel.MhdPlaceholder));
                        entry.SetBinding(Entry.TextProperty, nameof(IArtikelEingabeViewModel.MhdText));
                        entry.SetBinding(DefaultEntry.CompletedCommandProperty, nameof(IArtikelEingabeViewModel.SubmitArtikelCommand));
                        inputStack.Children.Add(entry);

                        // The transparent "..." button opens date input indirectly through
                        // Mhd_Button_OnClicked.
                        var mhdButton = new Telerik.XamarinForms.Input.RadButton {
                            Text = "...",
                            AutomationId = "MhdButton",
                            FontSize = 18,
                            WidthRequest = 60,
                            VerticalOptions = LayoutOptions.FillAndExpand,
                            HorizontalOptions = LayoutOptions.End,
                            BackgroundColor = Color.Transparent,
                            BorderThickness = 0,
                            BorderWidth = 0,
                            BorderColor = Color.Transparent
                        };
                        // The handler is attached to each new stack the factory builds.
                        mhdButton.Clicked += Mhd_Button_OnClicked;
                        inputStack.Children.Add(mhdButton);

                        // The controller places the returned stack in row 4, column 1.
                        return inputStack;
                    },
                    ViewIsVisible = viewModel => viewModel.IsMhdVisible,
                    ViewModelIsVisiblePropertyName = nameof(IArtikelEingabeViewModel.IsMhdVisible),
                    Row = 4,
                    Column = 1
                },
                
                //EditControls
                new StackOnDemandView<ArtikelEingabeEditControls, IArtikelEingabeViewModel>(InputStack) {
                    ViewIsVisible = viewModel => viewModel.AreEditControlsVisible,
                    ViewModelIsVisiblePropertyName = nameof(IArtikelEingabeViewModel.AreEditControlsVisible)
                }
            };

            artikelEingabeOnDemandViewController = new OnDemandViewController<IArtikelEingabeViewModel>(onDemandViews);
        }

        private void SetupMengenEingabeOnDemandViews() {
            // Row 5 puts the num pad directly below the four optional article rows.
            mengenEingabeOnDemandViewController = OnDemandViewController<MengenEingabeViewModel>.CreateNumPadController(InputGrid, 5);
        }

        private string GetFocusId(string identifier) {
            // Example: prefix "Pos1" with "Charge" gives "Pos1Charge"; with a null prefix the
            // result is just "Charge".
            return FocusIdPrefix == null ? identifier : $"{FocusIdPrefix}{identifier}";
        }

        private void Mhd_Button_OnClicked(object sender, EventArgs e) {
            // No message is sent without a view model; the value sent is Mhd, not the MhdText
            // typed into the entry.
            if (ViewModel != null) {
                MessagingCenter.Send(this, DateInputMessage, ViewModel.Mhd);
            }
        }
    }
}
