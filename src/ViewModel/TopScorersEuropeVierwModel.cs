namespace League_edition.ViewModel
{
    /// <summary>
    /// Top scorers across every league the service holds, for TopScorersEurope; loads as
    /// TopScorersViewModel does.
    /// </summary>
    internal partial class TopScorersEuropeVierwModel : TopScorersViewModel
    {
        protected override string League => "0";
    }
}
