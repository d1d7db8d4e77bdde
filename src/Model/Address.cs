/*
 * Holds a meeting venue's postal, contact and position details.
 */
using System.Device.Location;

namespace SOLNEVEL.Model
{
    public class Address
    {
        public string Title { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Town { get; set; }
        public string County { get; set; }
        public string PostCode { get; set; }
        public string Telephone { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        /// <summary>
        /// Builds a new GeoCoordinate from Latitude and Longitude on each read; a latitude outside
        /// -90..90 or a longitude outside -180..180 makes the constructor throw.
        /// </summary>
        public GeoCoordinate Location
        {
            get { return new GeoCoordinate(Latitude, Longitude); }
        }

        public string Website { get; set; }
    }
}
