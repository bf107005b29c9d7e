// The phone host's start: Android's part. It installs the platform services, creates
// MainApplication as Android does and starts it, then plays the screen and the finger: it prints
// the current page as text, numbering what can be tapped, and reads commands from stdin.
// Arguments: --data URL (or LEAGUE_DATA_URL) the data stand-in, --news URL (default: the same),
// --league CODE and --lang CODE (default: the app's own "SA" / "IT").
using System.Collections;
using System.Collections.Concurrent;
using System.Globalization;
using League_edition;
using Microsoft.Maui.Controls;

namespace Phone;

/// <summary>
/// Runs a phone's host in a console. It sets the app's addresses, league and language from the
/// arguments, then creates and starts MainApplication. The app runs on one UiLoop thread, while a
/// second thread reads commands from stdin and posts each one to that loop. After each command the
/// loop settles and prints the page on top as text. Each control that can be tapped, picked, dated
/// or typed into gets a number, and the next line is read only after the page is printed.
/// </summary>
public static class Program
{
    static readonly UiLoop Loop = new();
    static readonly List<(string Kind, Action<string[]> Act)> Targets = new();
    static Page? _shown;

    public static void Main(string[] args)
    {
        string? Arg(string name) => Array.IndexOf(args, name) is var i and >= 0 && i + 1 < args.Length ? args[i + 1] : null;
        var data = Arg("--data") ?? Environment.GetEnvironmentVariable("LEAGUE_DATA_URL") ?? "http://127.0.0.1:5080/";
        App._AppDataUrl = data.TrimEnd('/') + "/";
        App._AppNewsUrl = (Arg("--news") ?? data).TrimEnd('/') + "/";
        App._AppLiga = Arg("--league") ?? App._AppLiga;
        App._AppLang = Arg("--lang") ?? App._AppLang;

        // The app runs on one thread, as on a phone: awaits come back to it through this loop.
        SynchronizationContext.SetSynchronizationContext(Loop);
        Platform.Install();
        Platform.LinkOpened = link => Console.WriteLine($"[browser opens] {link}");

        // MainApplication is built here with a zero handle and DoNotTransfer, and its OnCreate is
        // called by hand. On Android the runtime constructs it with its own Java peer and calls
        // OnCreate itself.
        var application = new MainApplication(IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer);
        application.OnCreate();
        var app = (Application)Microsoft.Maui.MauiApplication.Current!.Application!;
        // Android passes an activation state to CreateWindow; this host passes null.
        var window = (Window)((Microsoft.Maui.IApplication)app).CreateWindow(null!);
        Platform.Show(window);

        var ready = new SemaphoreSlim(0);
        new Thread(() =>
        {
            while (true)
            {
                ready.Wait();
                var line = Console.ReadLine();
                Loop.Post(_ => Command(line, window), null);
                if (line == null) return;
            }
        }) { IsBackground = true }.Start();

        Loop.Settled = () =>
        {
            try { Show(window); }
            catch (Exception e) { Console.WriteLine($"[page cannot be drawn] {e.GetType().Name}: {e.Message}"); }
            Console.Write("> ");
            ready.Release();
        };
        Loop.Run();
    }

    static void Command(string? line, Window window)
    {
        var words = (line ?? "quit").Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (line == null) Console.WriteLine("quit");
        try
        {
            switch (words.FirstOrDefault())
            {
                case null: case "show": break;
                case "quit": Environment.Exit(0); break;
                case "back":
                    if (window.Page!.Navigation.ModalStack.Count > 0) window.Page!.Navigation.PopModalAsync();
                    else if (!window.Page!.SendBackButtonPressed()) Console.WriteLine("(nothing to go back to)");
                    break;
                case var verb when int.TryParse(words.ElementAtOrDefault(1), out var n) && n >= 1 && n <= Targets.Count:
                    var (kind, act) = Targets[n - 1];
                    if (verb != kind) { Console.WriteLine($"[{n}] takes '{kind}', not '{verb}'"); break; }
                    act(words);
                    break;
                case "tap" or "pick" or "date" or "type": Console.WriteLine($"no [{words.ElementAtOrDefault(1)}] on this page"); break;
                default: Console.WriteLine("commands: tap N, pick N INDEX, date N yyyy-MM-dd, type N TEXT, back, show, quit"); break;
            }
        }
        catch (Exception e) { Console.WriteLine($"[error] {e.GetType().Name}: {e.Message}"); }
        Loop.AwaitSettle();
    }

    // ---- The screen: the page on top, with Appearing raised as a phone raises it ----

    static Page Current(Window window)
    {
        Page page = window.Page!.Navigation.ModalStack.LastOrDefault() ?? window.Page!;
        while (true)
        {
            if (page is NavigationPage nav && nav.CurrentPage != null) page = nav.CurrentPage;
            else if (page is TabbedPage tabs && tabs.CurrentPage != null) return tabs;
            else return page;
        }
    }

    static string Render(Window window)
    {
        var page = Current(window);
        if (page != _shown)
        {
            ((IPageController?)_shown)?.SendDisappearing();
            _shown = page;
            ((IPageController)page).SendAppearing();
        }
        Targets.Clear();
        // An open alert is what the screen shows until one of its buttons is tapped.
        if (Platform.Alerts.LastOrDefault() is { } alert)
        {
            var text = string.IsNullOrEmpty(alert.Title) ? alert.Message : $"{alert.Title}: {alert.Message}";
            var buttons = (alert.Accept != null ? Tap($"({alert.Accept})", () => Platform.CloseAlert(true)) + " " : "")
                + Tap($"({alert.Cancel})", () => Platform.CloseAlert(false));
            return $"[alert] {text}  {buttons}";
        }
        var lines = new List<string> { $"== {(string.IsNullOrWhiteSpace(page.Title) ? page.GetType().Name : page.Title)} ({page.GetType().Name}) ==" };
        foreach (var item in page.ToolbarItems)
            lines.Add(Tap($"(toolbar {item.Text ?? FileOf(item.IconImageSource)})", () => ((IMenuItemController)item).Activate()));
        if (page is TabbedPage tabbed)
        {
            foreach (var child in tabbed.Children)
                lines.Add(Tap($"(tab {child.Title}{(child == tabbed.CurrentPage ? " *" : "")})", () => tabbed.CurrentPage = child));
            if (tabbed.CurrentPage is ContentPage shownTab) Walk(shownTab.Content, lines);
        }
        else if (page is ContentPage content) Walk(content.Content, lines);
        return string.Join(Environment.NewLine, lines);
    }

    static void Show(Window window)
    {
        // Loads may still change the page: render until two looks agree.
        var text = Render(window);
        for (var i = 0; i < 10; i++)
        {
            Loop.Pump(TimeSpan.FromMilliseconds(150));
            var again = Render(window);
            if (again == text) break;
            text = again;
        }
        Console.WriteLine(text);
    }

    static string Tap(string label, Action act, string kind = "tap", Action<string[]>? withArgs = null)
    {
        Targets.Add((kind, withArgs ?? (_ => act())));
        return $"[{Targets.Count}] {label}";
    }

    static string? FileOf(ImageSource? source) => source switch
    {
        FileImageSource f => f.File,
        UriImageSource u => u.Uri?.ToString(),
        null => null,
        _ => source.GetType().Name,
    };

    static void Walk(Element? element, List<string> tokens)
    {
        if (element is not VisualElement view || !view.IsVisible) return;
        var taps = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
        if (taps is { Count: > 0 })
            tokens.Add(Tap("(tap area)", () => taps.ForEach(t => typeof(TapGestureRecognizer).GetMethod("SendTapped",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)!
                .Invoke(t, new object?[] { view, null }))));
        switch (element)
        {
            case Label label:
                var text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;
                if (!string.IsNullOrWhiteSpace(text)) tokens.Add(text.Trim());
                return;
            case Button button:
                tokens.Add(Tap($"({button.Text?.Trim()}{FileOf(button.ImageSource)})", button.SendClicked));
                return;
            case ImageButton imageButton:
                tokens.Add(Tap($"(image button {FileOf(imageButton.Source)})", imageButton.SendClicked));
                return;
            case Image image:
                if (FileOf(image.Source) is { } file) tokens.Add($"<image {file}>");
                return;
            case Picker picker:
                var options = string.Join(", ", picker.Items.Select((o, i) => $"{i}:{o}"));
                tokens.Add(Tap($"(picker {picker.Title}: {picker.SelectedItem ?? (picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : "-")}) [{options}]",
                    null!, "pick", w => picker.SelectedIndex = int.Parse(w[2])));
                return;
            case DatePicker date:
                tokens.Add(Tap($"(date {date.Date:yyyy-MM-dd})", null!, "date",
                    w => date.Date = DateTime.ParseExact(w[2], "yyyy-MM-dd", CultureInfo.InvariantCulture)));
                return;
            case Entry entry:
                tokens.Add(Tap($"(entry \"{entry.Text}\" {entry.Placeholder})", null!, "type", w => { entry.Text = w.ElementAtOrDefault(2) ?? ""; entry.SendCompleted(); }));
                return;
            case ContentView { Content: null } other when other.GetType().Namespace?.StartsWith("Microsoft.Maui") != true:
                tokens.Add($"<{other.GetType().Name}>");
                return;
            case Microcharts.Maui.ChartView chart:
                tokens.Add($"<chart {string.Join(", ", chart.Chart?.Entries.Select(e => $"{e.Label} {e.ValueLabel ?? e.Value.ToString(CultureInfo.InvariantCulture)}") ?? [])}>");
                return;
            case WebView web:
                tokens.Add($"<web {(web.Source as UrlWebViewSource)?.Url}>");
                return;
            case ItemsView items:
                if (items.Handler == null)
                {
                    items.Handler = new Platform.ListHandler();
                    items.ScrollToRequested += (_, e) => Console.WriteLine($"[list scrolls to item {e.Index}]");
                }
                Rows(items, items.ItemsSource, items.ItemTemplate, tokens, item =>
                {
                    if (items is SelectableItemsView s && s.SelectionMode != SelectionMode.None)
                        return () => { if (s.SelectionMode == SelectionMode.Multiple) s.SelectedItems.Add(item); else s.SelectedItem = item; };
                    return null;
                });
                return;
            case ListView list:
                Rows(list, list.ItemsSource, list.ItemTemplate, tokens, item => () =>
                {
                    var index = list.ItemsSource.Cast<object>().ToList().IndexOf(item);
                    list.NotifyRowTapped(0, index, null);
                });
                return;
            case TableView table:
                foreach (var cell in table.Root.SelectMany(section => section))
                    if (cell is ViewCell viewCell) Walk(viewCell.View, tokens);
                    else if (cell is TextCell textCell) tokens.Add($"{textCell.Text} {textCell.Detail}".Trim());
                return;
        }
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
            Walk(child, tokens);
    }

    // Each item of a list, drawn through its ItemTemplate with the item as its BindingContext.
    static void Rows(Element list, IEnumerable? source, DataTemplate? template, List<string> tokens, Func<object, Action?> select)
    {
        var items = source?.Cast<object>().ToList() ?? new();
        tokens.Add($"-- list: {items.Count} item(s) --");
        foreach (var item in items)
        {
            var row = new List<string>();
            var chosen = template is DataTemplateSelector selector ? selector.SelectTemplate(item, list) : template;
            object? content;
            try { content = chosen?.CreateContent(); }
            catch (Exception e) { tokens.Add($"  (row cannot be drawn: {e.Message})"); continue; }
            var view = content is ViewCell cell ? cell.View : content as View;
            if (view != null)
            {
                view.BindingContext = item;
                view.Parent = list;
                if (select(item) is { } tap) row.Add(Tap("row:", tap));
                Walk(view, row);
            }
            else row.Add(item.ToString() ?? "");
            tokens.Add("  " + (row.FirstOrDefault()?.EndsWith(" row:") == true ? row[0] + " " + string.Join(" | ", row.Skip(1)) : string.Join(" | ", row)));
        }
    }

    /// <summary>The phone's UI thread: runs posted work one piece at a time, and after a command
    /// waits until the work has been quiet for a moment before the screen is printed.</summary>
    sealed class UiLoop : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback, object?)> _queue = new();
        bool _settle = true;
        public Action? Settled;

        /// <summary>
        /// The base SynchronizationContext runs posted work on the thread pool. Here posted work
        /// waits in the queue for the single thread inside Run, so every continuation of the app
        /// runs on that one thread.
        /// </summary>
        public override void Post(SendOrPostCallback d, object? state) => _queue.Add((d, state));
        public override void Send(SendOrPostCallback d, object? state) => d(state);
        public override SynchronizationContext CreateCopy() => this;
        public void AwaitSettle() => _settle = true;

        public void Run()
        {
            while (true)
            {
                Pump(TimeSpan.FromMilliseconds(300));
                if (_settle) { _settle = false; Settled?.Invoke(); }
                else if (_queue.TryTake(out var work, Timeout.Infinite)) Do(work);
            }
        }

        /// <summary>Runs posted work until none has come for the quiet time and no async work the
        /// app began in the last seconds (an await on a delay or a load) is still under way.</summary>
        public void Pump(TimeSpan quiet)
        {
            var end = DateTime.UtcNow.AddSeconds(6);
            while (DateTime.UtcNow < end)
                if (_queue.TryTake(out var work, quiet)) Do(work);
                else if (!Busy) return;
        }

        readonly List<DateTime> _running = new();
        bool Busy { get { lock (_running) return _running.Any(t => DateTime.UtcNow - t < TimeSpan.FromSeconds(4)); } }
        public override void OperationStarted() { lock (_running) _running.Add(DateTime.UtcNow); }
        public override void OperationCompleted() { lock (_running) if (_running.Count > 0) _running.RemoveAt(_running.Count - 1); }

        static void Do((SendOrPostCallback Callback, object? State) work)
        {
            try { work.Callback(work.State); }
            catch (Exception e) { Console.WriteLine($"[app error] {e.GetType().Name}: {e.Message}"); }
        }
    }
}
