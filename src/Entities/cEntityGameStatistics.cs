/*
 * Sixteen string statistics: eight measures, each given once with Casa and once with Fora in its
 * name, such as cards, attacks, possession and goal attempts. The values stay text, so any numeric
 * use must parse them.
 */
using System.Collections.Generic;
using Microsoft.Maui.Graphics;
using SkiaSharp;

namespace League_edition.Entities
{
    public class cEntityGameStatistics
    {
        /// <summary>
        /// No field has a default, so any value the source leaves out stays null.
        /// </summary>
        public string _CartaoAmareloCasaGeral { get; set; }
        public string _CartaoAmareloForaGeral { get; set; }
        public string _CartaoVermelhoCasaGeral { get; set; }
        public string _CartaoVermelhoForaGeral { get; set; }
        public string _CasaAtaquesGeral { get; set; }
        public string _CasaAtaquesPerigososGeral { get; set; }
        public string _CasaDefesasGeral { get; set; }
        public string _CasaPosseGeral { get; set; }
        public string _CasaRemateencuadradoGeral { get; set; }
        public string _CasaTentativaDeGoloGeral { get; set; }
        public string _ForaAtaquesGeral { get; set; }
        public string _ForaAtaquesPerigososGeral { get; set; }
        public string _ForaDefesasGeral { get; set; }
        public string _ForaPosseGeral { get; set; }
        public string _ForaRemateencuadradoGeral { get; set; }
        public string _ForaTentativaDeGoloGeral { get; set; }
    }
}
