namespace SolraFen.ViewModels
{
    /// <summary>
    /// One walk-in office of Config.ServiceLocations: its area, address, opening hours (Monday to
    /// Friday, Saturday) and up to four phone numbers.
    /// </summary>
    public class ServiceLocationViewModel
    {
        public string Area { get; set; } = "";

        public string Address1 { get; set; } = "";

        public string Address2 { get; set; } = "";

        public string City { get; set; } = "";

        public string State { get; set; } = "";

        public string Zip { get; set; } = "";

        public string HoursMF { get; set; } = "";

        public string HoursSat { get; set; } = "";

        public string Phone1 { get; set; } = "";

        public string Phone2 { get; set; } = "";

        public string Phone3 { get; set; } = "";

        public string Phone4 { get; set; } = "";
    }
}
