// Stands in for Android's drawing of Xamarin.Forms pages (the renderers): a page's visible elements as lines
// of text, and what a tap or typing reaches, as the platform would (list rows through their templates).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Telerik.XamarinForms.Input;
using Telerik.XamarinForms.Primitives;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace AndroidHost
{
    /// <summary>
    /// One thing on screen: a line shown, the text a tap or typing finds it by, and what that does.
    /// </summary>
    internal sealed class Item
    {
        public string Line { get; set; }

        public string Key { get; set; }

        public Action Tap { get; set; }

        public Entry Entry { get; set; }

        /// <summary>
        /// A list's: a swipe brings the rows below into view.
        /// </summary>
        public Action Scroll { get; set; }

        /// <summary>
        /// A slide view's: a swipe moves it to the slide with this number (from 1); false when there is none.
        /// </summary>
        public Func<int, bool> Slide { get; set; }

        /// <summary>
        /// Among texts that contain what is looked for, the lower rank wins (an entry's label after its
        /// placeholder).
        /// </summary>
        public int Rank { get; set; }
    }

    internal static class Screens
    {
        private const int MaxRows = 40;

        /// <summary>
        /// The first row shown of each list that was scrolled.
        /// </summary>
        private static readonly ConditionalWeakTable<ListView, object> Scrolled = new ConditionalWeakTable<ListView, object>();

        public static void Walk(Element element, List<Item> items)
        {
            Walk(element, items, true, null);
        }

        /// <summary>
        /// lines: false inside a list row, which shows as one line. before: the visible element before it in its
        /// layout, whose text names an entry (a label, also in a ContentView) or a switch.
        /// </summary>
        private static void Walk(Element element, List<Item> items, bool lines, Element before)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }

            if (element is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any() && view.IsEnabled)
            {
                string texts = Texts(view);

                // A tapped box in a grid (a cell to choose) is found by its place, cell column,row, and shows its colour;
                // a tapped view without text or image (an overlay) by its AutomationId.
                string cell = view is BoxView && view.Parent is Grid ? $"cell {Grid.GetColumn(view)},{Grid.GetRow(view)}" : null;
                string key = texts != string.Empty ? texts : view is Image tapped ? ImageName(tapped.Source, true) : cell ?? view.AutomationId;

                // A second equal image shows as name#2, as it is tapped.
                int same = items.Count(i => i.Line != null && i.Key == key);
                items.Add(new Item
                {
                    Line = lines && view is Image ? $"  [{key}{(same > 0 ? $"#{same + 1}" : string.Empty)}] (image)" : lines && cell != null ? $"  [{cell}] {view.BackgroundColor.ToHex()}" : null,
                    Key = key,
                    Tap = () =>
                    {
                        foreach (TapGestureRecognizer tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                        {
                            tap.SendTapped(view);
                        }
                    }
                });
            }

            string line = null;
            switch (element)
            {
                case Label text:
                    line = LabelText(text);
                    break;
                case Button button:
                    line = $"[{button.Text}]" + Disabled(button);
                    if (button.IsEnabled)
                    {
                        items.Add(new Item
                        {
                            Key = button.Text,
                            Tap = () =>
                            {
                                button.SendPressed();
                                button.SendReleased();
                                button.SendClicked();
                            }
                        });
                    }

                    break;
                case Entry entry:
                    Label labelBefore = before as Label ?? (before as ContentView)?.Content as Label;
                    string label = labelBefore != null ? LabelText(labelBefore) : null;
                    View cover = Cover(entry);
                    line = $"entry \"{(string.IsNullOrEmpty(entry.Placeholder) ? label : entry.Placeholder)}\": {(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}" + Disabled(entry)
                        + (cover != null ? $" (covered: tap {cover.AutomationId})" : string.Empty);
                    if (entry.IsEnabled)
                    {
                        items.Add(new Item { Key = entry.Placeholder, Entry = entry });
                        items.Add(new Item { Key = entry.AutomationId, Entry = entry });
                        items.Add(new Item { Key = label, Entry = entry, Rank = 1 });
                    }

                    break;
                case Editor editor:
                    line = $"editor \"{editor.Placeholder}\": {editor.Text}";
                    break;
                case Switch toggle:
                    line = "switch " + (toggle.IsToggled ? "on" : "off") + Disabled(toggle);
                    if (toggle.IsEnabled && before != null)
                    {
                        items.Add(new Item { Key = Texts(before), Tap = () => toggle.IsToggled = !toggle.IsToggled });
                    }

                    break;
                case CheckBox check:
                    line = check.IsChecked ? "[x]" : "[ ]";
                    if (check.IsEnabled && before != null)
                    {
                        // A check box is tapped by "check" and the text beside it (in a list row: the row's text).
                        items.Add(new Item { Key = "check " + Texts(before), Tap = () => check.IsChecked = !check.IsChecked });
                    }

                    break;
                case Stepper stepper:
                    line = $"stepper {stepper.Value}" + Disabled(stepper);
                    if (stepper.IsEnabled && before != null)
                    {
                        // Its buttons are tapped by + or - and the text beside it (in a list row: the row's text).
                        items.Add(new Item { Key = "+ " + Texts(before), Tap = () => stepper.Value += stepper.Increment, Rank = 1 });
                        items.Add(new Item { Key = "- " + Texts(before), Tap = () => stepper.Value -= stepper.Increment, Rank = 1 });
                    }

                    break;
                case ActivityIndicator indicator:
                    line = indicator.IsRunning ? "(busy)" : null;
                    break;
                case Picker picker:
                    line = $"picker \"{picker.Title}\": {(picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : string.Empty)} ({string.Join(" | ", picker.Items)})" + Disabled(picker);
                    for (int i = 0; picker.IsEnabled && i < picker.Items.Count; i++)
                    {
                        int index = i;
                        items.Add(new Item { Key = picker.Items[i], Tap = () => picker.SelectedIndex = index });
                    }

                    break;
                case RadSegmentedControl segments:
                    List<string> names = (segments.ItemsSource ?? Array.Empty<object>()).Cast<object>().Select(o => o?.ToString()).ToList();
                    line = "segments: " + string.Join(" | ", names.Select((n, i) => i == segments.SelectedIndex ? $"<{n}>" : n));
                    for (int i = 0; segments.IsEnabled && i < names.Count; i++)
                    {
                        int index = i;
                        items.Add(new Item { Key = names[i], Tap = () => segments.SelectedIndex = index });
                    }

                    break;
                case ListView list:
                    if (lines && list.Header is View header)
                    {
                        Walk(header, items, lines, null);
                    }

                    Rows(list, items);
                    return;
                case TableView table:
                    Table(table, items);
                    return;
                case RadSlideView slides:
                    // The current slide's content follows.
                    int count = slides.ItemsSource?.Cast<object>().Count() ?? 0;
                    items.Add(new Item
                    {
                        Line = lines ? $"  slide {slides.SelectedIndex + 1} of {count}" : null,
                        Slide = number =>
                        {
                            if (number < 1 || number > count)
                            {
                                return false;
                            }

                            slides.SelectedIndex = number - 1;
                            return true;
                        }
                    });
                    break;
            }

            if (line != null || element is View && !(element is Layout))
            {
                if (lines && !string.IsNullOrWhiteSpace(line))
                {
                    items.Add(new Item { Line = "  " + line });
                }

                return;
            }

            Element previous = null;
            foreach (Element child in ((IElementController)element).LogicalChildren.ToList())
            {
                Walk(child, items, lines, previous);
                if (!(child is VisualElement v) || v.IsVisible)
                {
                    previous = child;
                }
            }
        }

        /// <summary>
        /// The rows as the list's adapter makes them: a cell from the template for each item, a header cell for
        /// each group; a tap on a row reaches the list as Android's item click does. At most MaxRows show, from the
        /// first one a scroll brought into view.
        /// </summary>
        private static void Rows(ListView list, List<Item> items)
        {
            ITemplatedItemsList<Cell> templated = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            int count = list.IsGroupingEnabled ? Enumerable.Range(0, templated.Count).Sum(g => (templated.GetGroup(g).HeaderContent != null ? 1 : 0) + templated.GetGroup(g).Count) : templated.Count;
            int first = Scrolled.TryGetValue(list, out object scrolled) ? Math.Min((int)scrolled, Math.Max(0, count - MaxRows)) : 0;
            int rows = 0;
            Cell last = null;
            if (first > 0)
            {
                items.Add(new Item { Line = $"  ... ({first} rows above)" });
            }

            if (list.IsGroupingEnabled)
            {
                for (int g = 0; g < templated.Count; g++)
                {
                    ITemplatedItemsList<Cell> group = templated.GetGroup(g);
                    if (group.HeaderContent != null && Shown(rows++, first))
                    {
                        Row(group.HeaderContent, "  # ", items, null);
                    }

                    for (int i = 0; i < group.Count; i++)
                    {
                        if (Shown(rows++, first))
                        {
                            int groupIndex = g;
                            int inGroupIndex = i;
                            Cell cell = group[i];
                            Row(cell, "  - ", items, () => list.NotifyRowTapped(groupIndex, inGroupIndex, cell));
                        }
                    }

                    last = group.Count > 0 ? group[group.Count - 1] : last;
                }
            }
            else
            {
                for (int i = 0; i < templated.Count; i++)
                {
                    if (Shown(rows++, first))
                    {
                        int index = i;
                        Cell cell = templated[i];
                        Row(cell, "  - ", items, () => list.NotifyRowTapped(index, cell));
                    }
                }

                last = templated.Count > 0 ? templated[templated.Count - 1] : null;
            }

            // A swipe up brings the rows below into view down to the last, as Android's list reports it (ItemAppearing).
            if (last != null)
            {
                items.Add(new Item
                {
                    Scroll = () =>
                    {
                        Scrolled.AddOrUpdate(list, Math.Max(0, count - MaxRows));
                        list.SendCellAppearing(last);
                    }
                });
            }

            if (count > first + MaxRows)
            {
                items.Add(new Item { Line = $"  ... ({count - first - MaxRows} more rows)" });
            }
        }

        private static bool Shown(int row, int first)
        {
            return row >= first && row < first + MaxRows;
        }

        private static void Table(TableView table, List<Item> items)
        {
            for (int s = 0; s < table.Root.Count; s++)
            {
                TableSection section = table.Root[s];
                if (!string.IsNullOrEmpty(section.Title))
                {
                    items.Add(new Item { Line = $"  # {section.Title}" });
                }

                for (int r = 0; r < section.Count; r++)
                {
                    int sectionIndex = s;
                    int row = r;
                    Row(section[r], "  - ", items, () => table.Model.RowSelected(sectionIndex, row));
                }
            }
        }

        private static void Row(Cell cell, string prefix, List<Item> items, Action tap)
        {
            string text;
            switch (cell)
            {
                case TextCell textCell:
                    text = Join(new[] { textCell.Text, textCell.Detail });
                    break;
                case SwitchCell switchCell:
                    text = Join(new[] { switchCell.Text, switchCell.On ? "on" : "off" });
                    break;
                case EntryCell entryCell:
                    text = Join(new[] { entryCell.Label, entryCell.Text });
                    break;
                case ViewCell viewCell when viewCell.View != null:
                    if (!viewCell.View.IsVisible)
                    {
                        return;
                    }

                    text = Texts(viewCell.View);
                    Walk(viewCell.View, items, false, null);
                    break;
                default:
                    text = string.Empty;
                    break;
            }

            // The list's selected row is marked, as Android highlights it.
            bool selected = cell.Parent is ListView list && list.SelectedItem != null && Equals(cell.BindingContext, list.SelectedItem);
            items.Add(new Item { Line = prefix + text + (cell.IsEnabled ? string.Empty : " (disabled)") + (selected ? " (selected)" : string.Empty), Key = text, Tap = cell.IsEnabled ? tap : null });

            // A long press on the row offers its context actions; one is tapped by its text and the row's.
            foreach (MenuItem action in cell.HasContextActions ? cell.ContextActions : new List<MenuItem>())
            {
                items.Add(new Item { Line = $"    [{action.Text}] (long press)", Key = $"{action.Text} {text}", Tap = () => ((IMenuItemController)action).Activate() });
            }
        }

        /// <summary>
        /// The texts shown inside an element, in order, as one line.
        /// </summary>
        private static string Texts(Element element)
        {
            var texts = new List<string>();
            Collect(element, texts);
            return Join(texts);
        }

        private static void Collect(Element element, List<string> texts)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }

            switch (element)
            {
                case Label label:
                    texts.Add(LabelText(label));
                    return;
                case Button button:
                    texts.Add(button.Text);
                    return;
                case Entry entry:
                    texts.Add(entry.Text);
                    return;
                case Switch toggle:
                    texts.Add(toggle.IsToggled ? "on" : "off");
                    return;
                case CheckBox check:
                    texts.Add(check.IsChecked ? "[x]" : "[ ]");
                    return;
                case Picker picker:
                    texts.Add(picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : null);
                    return;
                case Stepper stepper:
                    texts.Add(stepper.Value.ToString());
                    return;
                case Image image when image.Source is FileImageSource || image.Source is UriImageSource:
                    texts.Add(ImageName(image.Source));
                    return;
            }

            foreach (Element child in ((IElementController)element).LogicalChildren)
            {
                Collect(child, texts);
            }
        }

        /// <summary>
        /// An image by its file name.
        /// </summary>
        private static string ImageName(ImageSource source, bool tapped = false)
        {
            switch (source)
            {
                case FileImageSource file:
                    return file.File;
                case UriImageSource uri:
                    // A tapped embedded resource (resource://Assembly.Folder.info.png) by its file name.
                    return uri.Uri?.Segments.LastOrDefault(s => s != "/")?.Trim('/') ?? (tapped ? string.Join(".", uri.Uri?.OriginalString.Split('.').TakeLast(2) ?? Array.Empty<string>()) : null);
                default:
                    return "image";
            }
        }

        private static string Join(IEnumerable<string> texts)
        {
            return string.Join(" | ", texts.Where(t => !string.IsNullOrWhiteSpace(t)).Select(t => t.Trim().Replace("\r", string.Empty).Replace("\n", " / ")));
        }

        private static string LabelText(Label label)
        {
            string text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
            return text?.Trim().Replace("\r", string.Empty).Replace("\n", " / ");
        }

        private static string Disabled(VisualElement element)
        {
            return element.IsEnabled ? string.Empty : " (disabled)";
        }

        /// <summary>
        /// The view laid over the element that takes its taps instead: a later one in the same grid cell that fills
        /// it and has a tap gesture (an overlay); null when there is none.
        /// </summary>
        public static View Cover(View element)
        {
            return element.Parent is Grid grid
                ? grid.Children.SkipWhile(c => c != element).Skip(1).FirstOrDefault(c => c.IsVisible && !c.InputTransparent
                    && Grid.GetRow(c) == Grid.GetRow(element) && Grid.GetColumn(c) == Grid.GetColumn(element)
                    && c.HorizontalOptions.Alignment == LayoutAlignment.Fill && c.VerticalOptions.Alignment == LayoutAlignment.Fill
                    && c.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                : null;
        }

        /// <summary>
        /// Whether the element has the x:Name name in its XAML.
        /// </summary>
        public static bool HasName(Element element, string name)
        {
            for (Element scope = element; scope != null; scope = scope.Parent)
            {
                if (NameScope.GetNameScope(scope)?.FindByName(name) == element)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
