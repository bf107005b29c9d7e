/*
 * One player's entry in a game: name, shirt number, side, minute, action, rating, photo, value and
 * status. Only playerid and playervaluedecimal are numeric; every other field, minute and rating
 * included, is a string.
 */
using System.Collections.Generic;
using Microsoft.Maui.Graphics;
using SkiaSharp;

namespace League_edition.Entities
{
    public class cEntityPlayerInGame
    {
        public string action { get; set; }
        public string country { get; set; }
        public string description { get; set; }
        public string homeaway { get; set; }
        public string minute { get; set; }
        public string participantName { get; set; }
        public string participantNumber { get; set; }
        public int playerid { get; set; }
        public string playerphoto { get; set; }
        public string playerRating { get; set; }
        public string playerStatus { get; set; }
        public string playervalue { get; set; }
        public decimal playervaluedecimal { get; set; }
    }
}
