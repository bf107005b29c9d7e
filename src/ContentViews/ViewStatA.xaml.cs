using League_edition.ViewModel;
using System.Diagnostics.CodeAnalysis;

namespace League_edition.ContentViews;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ViewStatA : ContentView
{
    int _clube;
    public int _Clube
    {
        get { return _clube; }
        set
        {
            _clube = value;
        }
    }
    /// <summary>
    /// The _clube parameter is never stored; _Clube stays 0 unless set afterwards.
    /// </summary>
    public ViewStatA(int _clube)
	{
        InitializeComponent();

        // The XAML declares a ViewStatAViewModel as BindingContext, so after InitializeComponent
        // this check finds it and marks it running.
        if (BindingContext is ViewStatAViewModel viewModel)
        {
            viewModel._IsRunning = true;
        }
    }
}
