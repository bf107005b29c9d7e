/*
 * One game's statistics view: date, time, team names, logos, tactics, full-time and half-time
 * goals as strings, and lists of cEntityPlayerInGame for each side's players and for the game's
 * history.
 */
using System.Collections.Generic;
using Microsoft.Maui.Graphics;
using SkiaSharp;

namespace League_edition.Entities
{
    public class cEntityGamesForStat
    {
        public List<cEntityPlayerInGame> awaylayers { get; set; }
        public string awaytatic { get; set; }
        /// <summary>
        /// cErro and cerrodesc carry a failure flag and its text alongside the data.
        /// </summary>
        public bool cErro { get; set; }
        public string cerrodesc { get; set; }
        public List<cEntityPlayerInGame> gamehistory { get; set; }
        public string games_date { get; set; }
        public string games_goalsaway { get; set; }
        public string games_goalshome { get; set; }
        public string games_goalshomehalf { get; set; }
        public string games_golsawayhalf { get; set; }
        public string games_namehome { get; set; }
        public string games_nameqway { get; set; }
        public string games_time { get; set; }
        public List<cEntityPlayerInGame> homeplayers { get; set; }
        public string hometatic { get; set; }
        public string team_logo_away { get; set; }
        public string team_logo_home { get; set; }
    }
}
