/*
 * Integer flags (hasadds, haslocalads, isBannned, opc_basedados and eight more opc_ values) plus
 * an ad image and link, with no logic. The flags are ints rather than bools, so any code reading
 * them compares numbers.
 */
using System.Collections.Generic;
using Microsoft.Maui.Graphics;
using SkiaSharp;

namespace League_edition.Entities
{
    public class cEntityIps
    {
        public string adsimage { get; set; }
        public string adslink { get; set; }
        public int hasadds { get; set; }
        public int haslocalads { get; set; }
        public int isBannned { get; set; }
        public int opc_basedados { get; set; }
        public int opc_calendario { get; set; }
        public int opc_classifica { get; set; }
        public int opc_equipas { get; set; }
        public int opc_golos { get; set; }
        public int opc_marcadores { get; set; }
        public int opc_melhores { get; set; }
        public int opc_previsao { get; set; }
        public int opc_proximosjogos { get; set; }
    }
}
