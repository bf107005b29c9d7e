/*
 * Wraps a single season label; cEntityLeagueCalendar holds a list of them.
 */
using System.Collections.Generic;
using Microsoft.Maui.Graphics;
using SkiaSharp;

namespace League_edition.Entities
{
    public class cEntityAvalilableSeasons
    {
        public string season { get; set; }
    }
}
