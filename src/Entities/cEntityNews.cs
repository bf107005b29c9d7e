/*
 * Holds one feed entry: headline, link, publisher, raw and parsed publish dates and a display
 * line, or an error flag with its description when loading fails.
 */
using SkiaSharp;
using System;

namespace League_edition.Entities
{
    public class cEntityNews
    {
        public int ID { get; set; }
        public string NewsText { get; set; }
        public string NewsHeader { get; set; }
        public string NewsShow { get; set; }
        public string NewsLink { get; set; }
        public string NewsDate { get; set; }
        public string NewsPublisher { get; set; }
        public bool HasError { get; set; }
        public string HasErrorDesc { get; set; }
        public DateTime NewsDateDateFormat { get; set; }
    }
}
