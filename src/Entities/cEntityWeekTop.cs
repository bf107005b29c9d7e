/*
 * An empty class with no members or behaviour.
 */
namespace League_edition.Entities
{
    public class cEntityWeekTop
    {
    }
}
