/*
 * Stores a club number passed to the constructor and, once the XAML is loaded, sets the running
 * flag on the view model if that is the binding context's type.
 */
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
    /// The _clube parameter is stored in _Clube.
    /// </summary>
    public ViewStatA(int _clube)
	{
        InitializeComponent();
        _Clube = _clube;

        // This check comes after InitializeComponent, so it sees a binding context the XAML sets;
        // a null or other-typed context leaves the flag unchanged.
        if (BindingContext is ViewStatAViewModel viewModel)
        {
            viewModel._IsRunning = true;
        }
    }
}
