/*
 * A team's profile: id, name, description, stadium and large logo, plus a value and the date of
 * that value, both kept as strings.
 */
using System.Collections.Generic;
using Microsoft.Maui.Graphics;
using SkiaSharp;

namespace League_edition.Entities
{
    public class cEntityTeams
    {
        public string team_big_logo { get; set; }
        public string team_descri { get; set; }
        public int team_id { get; set; }
        public string team_name { get; set; }
        public string team_stadium { get; set; }
        public string team_value { get; set; }
        public string team_value_date { get; set; }
    }
}
