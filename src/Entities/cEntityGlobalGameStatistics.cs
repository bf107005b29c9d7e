/*
 * Comparison data for a game's two teams. Five lists of cEntityGames.Fixture hold all home games,
 * all away games, head-to-head games and the latest home and away games. Paired home_ and away_
 * figures follow: goal, possession and goals-over-time figures are strings ready to show, while
 * form and team value are decimals.
 */
using System.Collections.Generic;
using Microsoft.Maui.Graphics;
using SkiaSharp;

namespace League_edition.Entities
{
    public class cEntityGlobalGameStatistics
    {
        public List<cEntityGames.Fixture> _ReturnAllAwayGames { get; set; }
        public List<cEntityGames.Fixture> _ReturnAllHomeGames { get; set; }
        public List<cEntityGames.Fixture> _ReturnHeadToHead { get; set; }
        public List<cEntityGames.Fixture> _ReturnLastAwayGames { get; set; }
        public List<cEntityGames.Fixture> _ReturnLastHomeGames { get; set; }
        /// <summary>
        /// Each away_ field has a home_ twin of the same type further down, so the two sides can be
        /// set side by side.
        /// </summary>
        public decimal away_formTot { get; set; }
        public string away_golosmarcados { get; set; }
        public string away_golosmarcadosTot { get; set; }
        public string away_golossofridos { get; set; }
        public string away_golossofridosTot { get; set; }
        public string away_team_allgoalstenps { get; set; }
        public string away_team_homegoalstenps { get; set; }
        public string away_team_homePossesion { get; set; }
        public string away_team_homePossesionTot { get; set; }
        public decimal away_team_value { get; set; }
        public decimal away_team_valuelast { get; set; }
        public decimal home_formTot { get; set; }
        public string home_golosmarcados { get; set; }
        public string home_golosmarcadosTot { get; set; }
        public string home_golossofridos { get; set; }
        public string home_golossofridosTot { get; set; }
        public string home_team_allgoalstenps { get; set; }
        public string home_team_homegoalstenps { get; set; }
        public string home_team_homePossesion { get; set; }
        public string home_team_homePossesionTot { get; set; }
        /// <summary>
        /// Team values here are decimals, unlike the string team_value in cEntityTeams.
        /// </summary>
        public decimal home_team_value { get; set; }
        public decimal home_team_valuelast { get; set; }
    }
}
