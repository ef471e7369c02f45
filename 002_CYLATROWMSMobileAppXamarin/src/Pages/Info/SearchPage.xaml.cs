/*
 * Rearranges the search grid for device type and selected search type; picker changes and width
 * changes both run the same layout method, which ends by forcing a grid layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CYLATRO.WMS.MobileApp.Xamarin.Pages.Info
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchPage : ViewModelContentPage
    {
        public SearchPage()
        {
            InitializeComponent();
            SearchTypePicker.SelectedIndexChanged += OnSearchTypeChanged;
        }

        public override void UpdateWidtDependentLayout(bool isPhone)
        {
            // True when the options picker sits in row 0; cells move only when this differs from
            // the target arrangement.
            var searchOptionsDisplayedBelowEntry = Grid.GetRow(SearchOptionenPicker) == 0;

            if (SearchTypePicker.SelectedIndex == 0)
            {
                if (searchOptionsDisplayedBelowEntry && isPhone)
                {
                    // Phone: picker moves to column 0, row 1, the entry joins row 1 and the submit
                    // button spans both rows.
                    SetCell(SearchOptionenPicker, 0, 1);
                    Grid.SetRow(SearchKeyWordEntry, 1);
                    Grid.SetRowSpan(SubmitButton, 2);
                }
                else if (!searchOptionsDisplayedBelowEntry && !isPhone)
                {
                    SetCell(SearchOptionenPicker, 1, 0);
                    Grid.SetRow(SearchKeyWordEntry, 0);
                    Grid.SetRowSpan(SubmitButton, 1);
                }
            }
            else
            {
                // For any other search type the options picker keeps its cell.
                Grid.SetRow(SearchKeyWordEntry, 0);
                Grid.SetRowSpan(SubmitButton, 1);
            }

            GridElement.ForceLayout();
        }

        void OnSearchTypeChanged(object sender, System.EventArgs e)
        {
            UpdateWidtDependentLayout(IsPhone());
        }

        void SetCell(BindableObject bindableObject, int col, int row)
        {
            Grid.SetColumn(bindableObject, col);
            Grid.SetRow(bindableObject, row);
        }
    }
}
