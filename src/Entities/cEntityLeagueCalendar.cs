/*
 * One calendar entry: a game date as text, two day numbers, a background Color for display and the
 * list of available seasons.
 */
using System.Collections.Generic;
using Microsoft.Maui.Graphics;
using SkiaSharp;

namespace League_edition.Entities
{
    public class cEntityLeagueCalendar
    {
        public Color bgcolor { get; set; }
        public string games_date { get; set; }
        public int games_day { get; set; }
        public int seasonday { get; set; }
        public List<cEntityAvalilableSeasons> seasons { get; set; }
    }
}
