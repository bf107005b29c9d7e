/*
 * A plain record of five string settings (App_applliga, app name, language, logo and package) with
 * no logic of its own.
 */
using System.Collections.Generic;
using Microsoft.Maui.Graphics;
using SkiaSharp;

namespace League_edition.Entities
{
    public class cEntityAppSettings
    {
        public string App_applliga { get; set; }
        public string App_appname { get; set; }
        public string App_language { get; set; }
        public string App_logo { get; set; }
        public string App_Package { get; set; }
    }
}
