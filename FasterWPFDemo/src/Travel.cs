/*
 * Plain data classes with public get/set properties: a Travel holds text fields, optional numbers
 * and a list of ParkingGarage entries.
 */
using System.Collections.Generic;


namespace FasterWPFDemo
{
    public class ParkingGarage
    {
        public string ID { get; set; }
        public string ParentID { get; set; }
        public string Color { get; set; }
        public string Description { get; set; }
    }
    public class Travel
    {
        public string ID { get; set; }
        /// <summary>
        /// Counter, Currency and Percent are nullable, so each can hold no value.
        /// </summary>
        public int? Counter { get; set; }
        public string Attraction { get; set; }
        public string Location { get; set; }
        /// <summary>
        /// Starts as null until a list is assigned.
        /// </summary>
        public List<ParkingGarage> ParkingGarages { get; set; }
        public string Flight { get; set; }
        public string Hotel { get; set; }
        public string Phone { get; set; }
        public decimal? Currency { get; set; }
        public decimal? Percent { get; set; }
        public string MultiLineTextExample { get; set; }
    }
}
