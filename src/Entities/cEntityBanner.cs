/*
 * Holds one menu tile: a numeric id, an image file name and an optional caption.
 */
namespace League_edition.Entities
{
    public class cEntityBanner
    {
        public int cId { get; set; }
        public string? cImage { get; set; }
        public string? cText { get; set; }
    }
}
