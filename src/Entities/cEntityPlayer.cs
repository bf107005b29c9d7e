/*
 * A player row as the players service returns it, plus a background Color that view models set to
 * stripe alternate rows.
 */
using System.Collections.Generic;
using Microsoft.Maui.Graphics;
using SkiaSharp;

namespace League_edition.Entities
{
    public class cEntityPlayer
    {
        public Color cBgColor { get; set; }
        public string clube { get; set; }
        /// <summary>
        /// TopScorersViewModel's headers label num_throw_ins as goals and conceded as assists, so
        /// in that list these ints carry those counts.
        /// </summary>
        public int conceded { get; set; }
        public string idade { get; set; }
        public string imagem { get; set; }
        public string imagemclube { get; set; }
        public List<string> listapaises { get; set; }
        public List<string> listaposicao { get; set; }
        public string nome { get; set; }
        public int num_throw_ins { get; set; }
        public string pais { get; set; }
        public string playerid { get; set; }
        public string posicao { get; set; }
        public string position { get; set; }
        public string valor { get; set; }
    }
}
