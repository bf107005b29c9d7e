/*
 * Data shapes for a day's games. Fixture holds one game as the predictions service returns it,
 * plus text and colour fields that view models fill in for display. cjogosdia wraps the list the
 * service sends, and cOrdenaGrafico is a small label, value and colour triple.
 * PredictionsViewModel deserializes a cjogosdia, drops fixtures flagged HasError and rewrites the
 * display fields of each fixture it keeps.
 */
using System.Collections.Generic;
using Microsoft.Maui.Graphics;
using SkiaSharp;

namespace League_edition.Entities
{
    public class cEntityGames
    {
        /// <summary>
        /// Mixes service data (teams, goals, odds, prediction) with presentation fields; strings
        /// and Colors have no defaults, so any left unset by the service or a view model stay null.
        /// </summary>
        public class Fixture
        {
            public string _date { get; set; }
            public string _time { get; set; }
            public decimal Analise1D { get; set; }
            public decimal Analise1E { get; set; }
            public decimal Analise1V { get; set; }
            public decimal Analise2D { get; set; }
            public decimal Analise2E { get; set; }
            public decimal Analise2V { get; set; }
            public decimal Analise3D { get; set; }
            public decimal Analise3E { get; set; }
            public decimal Analise3V { get; set; }
            public decimal Analise4D { get; set; }
            public decimal Analise4E { get; set; }
            public decimal Analise4V { get; set; }
            public string awayTeamName { get; set; }
            public string awayTeamName_Logo { get; set; }
            public string casa { get; set; }
            public string casagolosmarcados { get; set; }
            public string casagolosmarcadosAlfa { get; set; }
            public int casagolosmarcadoshalf { get; set; }
            public int casagolossofridos { get; set; }
            public string casagolossofridosAlfa { get; set; }
            public int casagolossofridoshalf { get; set; }
            public Color cBgBtnColor { get; set; }
            public Color cBgColor { get; set; }
            public Color cFr1Color { get; set; }
            public Color cFrBtnColor { get; set; }
            public Color cFrColor { get; set; }
            public string contry_img { get; set; }
            public string corbutao { get; set; }
            public Color corcasa { get; set; }
            public Color corfora { get; set; }
            public string derrotascasa { get; set; }
            public string empatescasa { get; set; }
            /// <summary>
            /// HasError and ErrorDescription mark a failed fixture; PredictionsViewModel leaves out
            /// every fixture whose HasError is true.
            /// </summary>
            public string ErrorDescription { get; set; }
            /// <summary>
            /// Green when a prediction is shown, black when previsao is "0" and both the prediction
            /// and the odd show as "-".
            /// </summary>
            public Color FgPrevisao { get; set; }
            public int finalgolosmarcados { get; set; }
            public string finalgolosmarcadosalfa { get; set; }
            public int finalgolossofridos { get; set; }
            public string finalgolossofridosalfa { get; set; }
            public string fora { get; set; }
            public int foragolosmarcados { get; set; }
            public int foragolosmarcadoshalf { get; set; }
            public string gameBet { get; set; }
            public string gameResult { get; set; }
            public string games_percentprev { get; set; }
            public string gameStatus { get; set; }
            public bool HasError { get; set; }
            public string homeTeamName { get; set; }
            public string homeTeamName_Logo { get; set; }
            public int idcasa { get; set; }
            public int idExterno { get; set; }
            public int idfora { get; set; }
            public int idgame { get; set; }
            public string imagem { get; set; }
            public int isLoadHalf1 { get; set; }
            public int isLoadHalf2 { get; set; }
            public string leagueName { get; set; }
            public string liga { get; set; }
            public string Linkfotovideo { get; set; }
            public string LinkSumario { get; set; }
            public string Linkvideo { get; set; }
            public string logoaway { get; set; }
            public string logohome { get; set; }
            public int matchday { get; set; }
            /// <summary>
            /// Decimal odds; PredictionsViewModel picks one per chosen tip and formats it with
            /// OddText. An odd of 1 or less, including an unset 0, shows as "-", while 3.00 shows
            /// as "3.00", "+200" American or "2/1" fractional.
            /// </summary>
            public decimal Odd1 { get; set; }
            public decimal Odd12 { get; set; }
            public decimal Odd1x { get; set; }
            public decimal Odd2 { get; set; }
            public decimal OddLess05 { get; set; }
            public decimal OddLess15 { get; set; }
            public decimal OddLess25 { get; set; }
            public decimal OddMore05 { get; set; }
            public decimal OddMore15 { get; set; }
            public decimal OddMore25 { get; set; }
            public decimal Oddx { get; set; }
            public decimal Oddx2 { get; set; }
            /// <summary>
            /// prevgolosh and prevgolosa are copied into casagolosmarcadosAlfa and
            /// casagolossofridosAlfa for display.
            /// </summary>
            public string prevgolosa { get; set; }
            public string prevgolosh { get; set; }
            /// <summary>
            /// previsao is compared against "1", "X", "2" and "0" (no prediction). A double-chance
            /// tip keeps the games matching either side and sets previsaoAlfa to a label such as
            /// "1X".
            /// </summary>
            public string previsao { get; set; }
            public string previsaoAlfa { get; set; }
            public string resultado { get; set; }
            public int status { get; set; }
            public string TextoBtn1 { get; set; }
            public string TextoBtn2 { get; set; }
            public string textodd { get; set; }
            public string textresult { get; set; }
            public string vitoriascasa { get; set; }
        }

        /// <summary>
        /// The service's answer for one date; fixtures may be null, and PredictionsViewModel checks
        /// for that before reading it.
        /// </summary>
        public class cjogosdia
        {
            public List<Fixture> fixtures { get; set; }
        }

        /// <summary>
        /// A decimal value with a type label and a home colour, the colour kept as a string rather
        /// than a Color.
        /// </summary>
        public class cOrdenaGrafico
        {
            public string _ColorHome { get; set; }
            public string _Tipo { get; set; }
            public decimal _Valor { get; set; }
        }
    }
}
