/*
 * Event handlers for the match statistics page. Three tab buttons switch views by toggling
 * IsVisible on fixed groups of controls. Three period buttons highlight themselves and reload the
 * figures through DoLoadData. DoLoadData fetches one period's JSON from the app's data URL and
 * copies its strings into the statistics labels. A shared counter, _LoadParte, lets only the most
 * recent request update the page.
 */
using League_edition.Entities;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Controls.Shapes;
using SkiaSharp;
using Newtonsoft.Json;

namespace League_edition.Views;

public partial class GameStatistic : ContentPage
{
    /// <summary>
    /// Pops this page off the navigation stack, returning to the page that pushed it.
    /// </summary>
    async void BackButton_Clicked(System.Object sender, System.EventArgs e)
    {
        await this.Navigation.PopAsync();
    }


    /// <summary>
    /// Each period button selects itself, deselects the other two and reloads with its own period
    /// number (0, 1 or 2). The three handlers must stay in step with the _Parte values DoLoadData
    /// sends.
    /// </summary>
    void btngame_Clicked(System.Object sender, System.EventArgs e)
    {
        btngame.Background = App._ColorBtnSel;
        btngame.TextColor = App._ColorBtnSelText;
        btnparte1.Background = App._ColorBtnUnSel;
        btnparte1.TextColor = App._ColorBtnUnSelText;
        btnparte2.Background = App._ColorBtnUnSel;
        btnparte2.TextColor = App._ColorBtnUnSelText;
        DoLoadData(0);
    }

    void btnparte1_Clicked(System.Object sender, System.EventArgs e)
    {
        btngame.Background = App._ColorBtnUnSel;
        btngame.TextColor = App._ColorBtnUnSelText;
        btnparte1.Background = App._ColorBtnSel;
        btnparte1.TextColor = App._ColorBtnSelText;
        btnparte2.Background = App._ColorBtnUnSel;
        btnparte2.TextColor = App._ColorBtnUnSelText;
        DoLoadData(1);
    }

    void btnparte2_Clicked(System.Object sender, System.EventArgs e)
    {
        btngame.Background = App._ColorBtnUnSel;
        btngame.TextColor = App._ColorBtnUnSelText;
        btnparte1.Background = App._ColorBtnUnSel;
        btnparte1.TextColor = App._ColorBtnUnSelText;
        btnparte2.Background = App._ColorBtnSel;
        btnparte2.TextColor = App._ColorBtnSelText;
        DoLoadData(2);
    }

    /// <summary>
    /// Resets the period selector to the whole match before loading period 0, so the highlighted
    /// period button matches the figures shown. It hides the players and summary views and shows
    /// stackestatisticas.
    /// </summary>
    void btnstat_Clicked(System.Object sender, System.EventArgs e)
    {
        btngame.Background = App._ColorBtnSel;
        btngame.TextColor = App._ColorBtnSelText;
        btnparte1.Background = App._ColorBtnUnSel;
        btnparte1.TextColor = App._ColorBtnUnSelText;
        btnparte2.Background = App._ColorBtnUnSel;
        btnparte2.TextColor = App._ColorBtnUnSelText;


        stackhistory.IsVisible = false;
        defensehome.IsVisible = false;
        defensehome2.IsVisible = false;
        CirculoMeioCampo.IsVisible = false;
        _Players.IsVisible = false;
        initialplayers.IsVisible = false;
        subplayers.IsVisible = false;
        taticas.IsVisible = false;
        totais1.IsVisible = false;
        subplayerstext.IsVisible = false;
        totais.IsVisible = false;
        stackestatisticas.IsVisible = true; 
        btnplayers.Background = App._ColorBtnUnSel;
        btnplayers.TextColor = App._ColorBtnUnSelText;
        btnstat.Background = App._ColorBtnSel;
        btnstat.TextColor = App._ColorBtnSelText;
        btnsumary.TextColor = App._ColorBtnUnSelText;
        btnsumary.Background = App._ColorBtnUnSel;

        DoLoadData(0);
    }

    /// <summary>
    /// Shows the lineup views and hides statistics and summary. It neither loads data nor changes
    /// the period buttons.
    /// </summary>
    void btnplayers_Clicked(System.Object sender, System.EventArgs e)
    {



        stackhistory.IsVisible = false;
        stackestatisticas.IsVisible = false;

        defensehome.IsVisible = true;
        defensehome2.IsVisible = true;
        CirculoMeioCampo.IsVisible = true;
        _Players.IsVisible = true;
        initialplayers.IsVisible = true;
        subplayers.IsVisible = true;
        taticas.IsVisible = true;
        totais1.IsVisible = true;
        subplayerstext.IsVisible = true;
        totais.IsVisible = true;
        btnplayers.Background = App._ColorBtnSel;
        btnplayers.TextColor = App._ColorBtnSelText;
        btnstat.Background = App._ColorBtnUnSel;
        btnstat.TextColor = App._ColorBtnUnSelText;
        btnsumary.TextColor = App._ColorBtnUnSelText;
        btnsumary.Background = App._ColorBtnUnSel;





    }

    /// <summary>
    /// Request counter. Each DoLoadData call increments it and keeps the new value as its ticket.
    /// For example, two quick taps get tickets 1 and 2. If reply 1 arrives after call 2 has
    /// started, 1 != 2, so call 1 returns without touching the labels.
    /// </summary>
    int _LoadParte;

    /// <summary>
    /// Loads one period's statistics into the labels. _Parte is 0 for the whole match, 1 for the
    /// first half and 2 for the second, matching the three period buttons. Being async void, any
    /// failure must be caught here or it would escape to the UI thread. Only the reply to the
    /// latest tap fills the labels and stops the indicator.
    /// </summary>
    async void DoLoadData(int _Parte)
    {
        // The ticket is taken before the first await, so calls are numbered in tap order.
        var _Load = ++_LoadParte;
        try
        {
            this.IsBusy = true;
            ActivityIndicator3.IsRunning = true;


            using HttpClient _Client = new HttpClient();

            string url = App._AppDataUrl + "api/Content/GetGameData?_IdGame=" + _LocalGameId.ToString() + "&_Parte=" + _Parte.ToString() + "&_Credencials=YOUR_CREDENTIALS";

            string content = await _Client.GetStringAsync(url);
            // Checked right after the network await and before deserializing, so a superseded
            // reply is dropped without changing anything.
            if (_Load != _LoadParte)
                return;

            // With NullValueHandling.Ignore, a null in the JSON leaves that property at its
            // default instead of being assigned.
            var _Entity = JsonConvert.DeserializeObject<cEntityGameStatistics>(content, new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            }

              );


            // JsonConvert returns null for a body such as "null". The user is alerted, and the
            // finally block still stops the spinner for the latest call.
            if (_Entity == null)
            {
                this.IsBusy = false;
                await DisplayAlert("No Data do Display, Please try later", "", "OK");
                return;
            }

            this.IsBusy = false;
            ActivityIndicator2.IsRunning = false;


            // Each label takes its string from the entity as is, home value first and away value
            // second, for the same statistic.
            casaposse.Text = _Entity._CasaPosseGeral;
            foraposse.Text = _Entity._ForaPosseGeral;
            CasaTotAtaque.Text = _Entity._CasaAtaquesGeral;
            ForaTotAtaque.Text = _Entity._ForaAtaquesGeral;
            CasaAtaquePer.Text = _Entity._CasaAtaquesPerigososGeral;
            ForaAtaquePer.Text = _Entity._ForaAtaquesPerigososGeral;
            CasaRemates.Text = _Entity._CasaRemateencuadradoGeral;
            ForaRemates.Text = _Entity._ForaRemateencuadradoGeral;
            CasaTGolo.Text = _Entity._CasaTentativaDeGoloGeral;
            ForaTGolo.Text = _Entity._ForaTentativaDeGoloGeral;
            Casadefesas.Text = _Entity._CasaDefesasGeral;
            Foradefesas.Text = _Entity._ForaDefesasGeral;
            Casaamarelos.Text = _Entity._CartaoAmareloCasaGeral;
            Foraamarelos.Text = _Entity._CartaoAmareloForaGeral;
            Casavermelhos.Text = _Entity._CartaoVermelhoCasaGeral;
            Foravermelhos.Text = _Entity._CartaoVermelhoForaGeral;



        }

        catch (Exception _Error)
        {
            // Any exception from the request, deserialization or label updates lands here, and its
            // full text is shown. A superseded call that fails still shows its alert.
            string _StrError = _Error.ToString();
            await DisplayAlert("Alert", _StrError, "OK");
        }

        finally
        {
            // Only the latest call stops the spinner. An older call finishing late leaves it
            // running for the newer one.
            if (_Load == _LoadParte)
                ActivityIndicator3.IsRunning = false;
        }

    }

    /// <summary>
    /// Shows stackhistory and hides the statistics and players views. It marks only the summary tab
    /// as selected and does not reload data.
    /// </summary>
    void btnsumary_Clicked(System.Object sender, System.EventArgs e)
    {

        stackestatisticas.IsVisible = false;
        defensehome.IsVisible = false;
        defensehome2.IsVisible = false;
        CirculoMeioCampo.IsVisible = false;
        _Players.IsVisible = false;
        initialplayers.IsVisible = false;
        subplayers.IsVisible = false;
        taticas.IsVisible = false;
        totais1.IsVisible = false;
        subplayerstext.IsVisible = false;
        totais.IsVisible = false;
        btnplayers.Background = App._ColorBtnUnSel;
        btnplayers.TextColor = App._ColorBtnUnSelText;
        btnstat.Background = App._ColorBtnUnSel;
        btnstat.TextColor = App._ColorBtnUnSelText;
        btnsumary.TextColor = App._ColorBtnSelText;
        btnsumary.Background = App._ColorBtnSel;
        stackhistory.IsVisible = true;

    }
}
