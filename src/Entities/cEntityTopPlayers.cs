/*
 * One row of TopPlayersViewModel's list, deserialized straight from the service; stats, value and
 * birth date come as ready-to-show strings.
 */
using System.Collections.Generic;
using Microsoft.Maui.Graphics;
using SkiaSharp;

namespace League_edition.Entities
{
    public class cEntityTopPlayers
    {
        /// <summary>
        /// TopPlayersViewModel never sets cBgColor or cFrColor itself.
        /// </summary>
        public Color cBgColor { get; set; }
        public Color cFrColor { get; set; }
        public string dateOfBirth_Alpha { get; set; }
        public string nationality { get; set; }
        public string photo_url { get; set; }
        public string player_id { get; set; }
        public string player_name { get; set; }
        public string player_stats { get; set; }
        public string player_value { get; set; }
        public string POSITION { get; set; }
        public string team_logo { get; set; }
        public string team_name { get; set; }
    }
}
