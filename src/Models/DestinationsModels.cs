/*
 * Data holder for a destination record that pairs account and destination identifiers with their
 * display names, a current volume and a package number.
 */
namespace CysaVex.Models
{
    public class DestinationsModels
    {
        public string ID { get; set; }
        public string AccountID { get; set; }
        public string AccountDisplayName { get; set; }
        public string Destination { get; set; }
        public string DestinationDisplayName { get; set; }
        public int CurrentVolume { get; set; }
        public int PackageID { get; set; }
    }
}
