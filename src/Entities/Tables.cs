/*
 * One league-table row as the league table service returns it, plus display colours that
 * ClassificationViewModel fills in after loading: a row background, a classification badge and one
 * colour per recent result.
 */
using Microsoft.Maui.Graphics;

namespace League_edition.Entities
{
    public class Tables
    {
        public Color cBgColor { get; set; }
        /// <summary>
        /// ClassificationViewModel derives each cBgColorGameN from result_N, so game cell N shows
        /// the colour of recent result N.
        /// </summary>
        public Color cBgColorGame1 { get; set; }
        public Color cBgColorGame2 { get; set; }
        public Color cBgColorGame3 { get; set; }
        public Color cBgColorGame4 { get; set; }
        public Color cBgColorGame5 { get; set; }
        public Color cBgColorGame6 { get; set; }
        public Color cColorClassification { get; set; }
        public Color cColorClassificationText { get; set; }
        public int draw { get; set; }
        public int goalsAgainst { get; set; }
        public int goalsFor { get; set; }
        public int lost { get; set; }
        public int playedGames { get; set; }
        public int points { get; set; }
        public int position { get; set; }
        /// <summary>
        /// Each recent result is expected as W, D or L; any other value is coloured red.
        /// </summary>
        public string result_1 { get; set; }
        public string result_2 { get; set; }
        public string result_3 { get; set; }
        public string result_4 { get; set; }
        public string result_5 { get; set; }
        public string result_6 { get; set; }
        public Team team { get; set; }
        public int won { get; set; }

        /// <summary>
        /// The team's id is matched against the two teams of the opened game to highlight their
        /// rows.
        /// </summary>
        public class Team
        {
            public string crestUrl { get; set; }
            public int id { get; set; }
            public string name { get; set; }
        }
    }
}
