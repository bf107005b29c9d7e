using System.Collections.Generic;
using Microsoft.Maui.Graphics;
using SkiaSharp;

namespace League_edition.Entities
{
    public class cEntityAppSettings
    {
        public string App_Package { get; set; }
    }
}
