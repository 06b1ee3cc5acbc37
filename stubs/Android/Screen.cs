// Stand-in for the phone's screen and touch: prints the page shown as text and finds what a
// typed command touches (an x:Name, a shown text or an image's file name).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xamarin.Forms;

namespace PhoneStandIn
{
    static class Screen
    {
        class Spot
        {
            public Element Element;
            public string Text;
            public int Row;
            public ListView List;
            public Cell Cell;
        }

        static readonly BindablePropertyKey IsFocusedKey = (BindablePropertyKey)typeof(VisualElement)
            .GetField("IsFocusedPropertyKey", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        static Page Current(Page page, ref string title)
        {
            if (!string.IsNullOrEmpty(page.Title)) title = page.Title;
            if (page is MasterDetailPage master) return Current(master.IsPresented ? master.Master : master.Detail, ref title);
            if (page is NavigationPage navigation) return Current(navigation.CurrentPage, ref title);
            return page;
        }

        internal static void Print(Page root)
        {
            if (root == null) return;
            string title = null;
            var page = Current(root, ref title);
            // Laid out once, when first shown, on a 360 x 640 screen.
            if (page.Width <= 0) page.Layout(new Rectangle(0, 0, 360, 640));
            Phone.Show("== " + (page.Title ?? title ?? page.GetType().Name));
            var all = Describe(page);
            for (int i = 0; i < all.Count; i++)
            {
                if (all[i].Row <= 0)
                {
                    if (all[i].Text != null) Phone.Show(all[i].Text);
                    continue;
                }
                var row = all.Skip(i).TakeWhile(s => s.Row == all[i].Row && s.List == all[i].List).ToList();
                Phone.Show("row " + all[i].Row + ": " + string.Join(" | ", row.Select(s => s.Text)));
                i += row.Count - 1;
            }
        }

        static List<Spot> OnScreen(Page root)
        {
            string title = null;
            return Describe(Current(root, ref title));
        }

        internal static IEnumerable<Element> Shown(Page root) => OnScreen(root).Select(s => s.Element);

        internal static T Find<T>() where T : Element =>
            Shown(Application.Current.MainPage).OfType<T>().FirstOrDefault()
            ?? throw new Phone.TypingError("no " + typeof(T).Name + " on the screen");

        static List<Spot> Describe(Page page)
        {
            var list = new List<Spot>();
            if (page is ContentPage content && content.Content != null) Walk(content.Content, list, 0, null, null);
            foreach (var item in page.ToolbarItems)
                list.Add(new Spot { Element = item, Text = "[toolbar " + (item.Text ?? ImageName(item.IconImageSource)) + "]" });
            return list;
        }

        static void Walk(Element element, List<Spot> list, int row, ListView listView, Cell cell)
        {
            if (element is VisualElement visual && (!visual.IsVisible || visual.Scale == 0 || OffScreen(visual))) return;
            string text = null;
            switch (element)
            {
                case Entry entry: text = "Entry " + entry.StyleId + " = " + (entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text); break;
                case Button button: text = "[" + button.Text + "]"; break;
                case Label label: text = label.Text; break;
                case Picker picker: text = "Picker " + picker.StyleId + " = " + picker.SelectedItem; break;
                case Image image: text = "(image " + ImageName(image.Source) + ")"; break;
                case WebView webView: text = Phone.ShownUrl(webView); break;
                case ListView rows:
                    var cells = rows.TemplatedItems;
                    // Every row of a ListView is listed, however many would fit on a real screen.
                    for (int i = 0; i < cells.Count; i++)
                        Walk(cells[i] is ViewCell viewCell ? viewCell.View : (Element)cells[i], list, i + 1, rows, cells[i]);
                    list.Add(new Spot { Element = rows, Row = -1 });
                    return;
                case TextCell textCell: text = textCell.Text; break;
                default:
                    foreach (var child in ((IElementController)element).LogicalChildren) Walk(child, list, row, listView, cell);
                    return;
            }
            if (!string.IsNullOrEmpty(text)) list.Add(new Spot { Element = element, Text = text, Row = row, List = listView, Cell = cell });
        }

        // Laid out with a negative width, or moved past its parent's right edge.
        static bool OffScreen(VisualElement visual) =>
            visual.Width < -1 || (visual.Parent is VisualElement parent && parent.Width > 0 && visual.X >= parent.Width);

        static string ImageName(ImageSource source)
        {
            if (source is FileImageSource file) return file.File;
            if (source is UriImageSource uri) return uri.Uri?.OriginalString;
            return "";
        }

        static bool Matches(Spot shown, string target)
        {
            var element = shown.Element;
            return element.StyleId == target || shown.Text == target || shown.Text == "[" + target + "]"
                || (element is Image image && ImageName(image.Source) == target)
                || (element is ToolbarItem item && (item.Text == target || ImageName(item.IconImageSource) == target));
        }

        static Spot Target(string target, int row = 0)
        {
            var shown = OnScreen(Application.Current.MainPage)
                .FirstOrDefault(s => (row == 0 || s.Row == row) && Matches(s, target));
            if (shown == null) throw new Phone.TypingError("nothing named " + target + " on the screen");
            return shown;
        }

        internal static void Type(string name, string text)
        {
            var entry = (Entry)Target(name).Element;
            ((IElementController)entry).SetValueFromRenderer(IsFocusedKey, true);
            entry.Text = text;
            ((IElementController)entry).SetValueFromRenderer(IsFocusedKey, false);
        }

        internal static void Pick(string name, int index) => ((Picker)Target(name).Element).SelectedIndex = index;

        internal static void Tap(string target)
        {
            int row = 0;
            var words = target.Split(' ');
            if (words.Length > 1 && int.TryParse(words.Last(), out row)) target = target.Substring(0, target.LastIndexOf(' '));
            var shown = Target(target, row);
            if (shown.Element is ToolbarItem item)
            {
                ((IMenuItemController)item).Activate();
                return;
            }
            if (shown.Element is Button button)
            {
                // Only Clicked is raised, and Pressed and Released do not fire as they would for a
                // touch.
                button.SendClicked();
                return;
            }
            // The tap goes to the first TapGestureRecognizer found from the element up to its
            // cell. The row is reported tapped only when there is none.
            for (var element = shown.Element; element != null && element != shown.Cell; element = element.Parent)
            {
                var gesture = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (gesture != null)
                {
                    gesture.SendTapped((View)element);
                    return;
                }
            }
            if (shown.List != null) shown.List.NotifyRowTapped(shown.Row - 1, shown.Cell);
        }

        internal static void Scroll()
        {
            var list = Find<ListView>();
            var cells = list.TemplatedItems;
            // Scrolling only raises ItemAppearing for the last row, and no other row appears or
            // disappears.
            if (cells.Count > 0) list.SendCellAppearing(cells[cells.Count - 1]);
        }
    }
}
