/*
 * Newtonsoft.Json models for the pay-per-view answer. Each event in Data lists its HD and SD
 * showtimes under Relationships only as Ids. The showtime details sit in the top-level Included
 * list, matched by PPVIncluded.Id. Every property starts as an empty string, list or object, so an
 * answer that omits a key leaves that default rather than null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolraFen.Models
{
    /// <summary>
    /// The account's pay-per-view events, with their showtimes under Included when asked for.
    /// </summary>
    public class ApiPPVResponse
    {
        [JsonProperty ("data")]
        public List<PPVEventData> Data { get; set; } = new List<PPVEventData>();

        [JsonProperty ("included")]
        public List<PPVIncluded> Included { get; set; } = new List<PPVIncluded>();
    }

    public class PPVEventData
    {
        [JsonProperty ("id")]
        public string Id { get; set; } = "";

        [JsonProperty ("attributes")]
        public PPVAttributes Attributes { get; set; } = new PPVAttributes();

        [JsonProperty ("relationships")]
        public PPVRelationships Relationships { get; set; } = new PPVRelationships();
    }

    public class PPVAttributes
    {
        [JsonProperty ("title")]
        public string Title { get; set; } = "";

        [JsonProperty ("description")]
        public string Description { get; set; } = "";

        /// <summary>
        /// Artwork and Thumbnail each carry only an image source string under "src".
        /// </summary>
        [JsonProperty ("artwork")]
        public PPVImage Artwork { get; set; } = new PPVImage();

        [JsonProperty ("thumbnail")]
        public PPVImage Thumbnail { get; set; } = new PPVImage();

        /// <summary>
        /// The Id of the ordered showtime; "" when the event is not ordered.
        /// </summary>
        [JsonProperty ("ordered")]
        public string Ordered { get; set; } = "";
    }

    public class PPVImage
    {
        [JsonProperty ("src")]
        public string Src { get; set; } = "";
    }

    /// <summary>
    /// Holds two Id lists, one for HD showtimes and one for SD showtimes. Each Id is looked up in
    /// ApiPPVResponse.Included to get its date, time, channel and price.
    /// </summary>
    public class PPVRelationships
    {
        [JsonProperty ("showsHD")]
        public PPVShows ShowsHD { get; set; } = new PPVShows();

        [JsonProperty ("showsSD")]
        public PPVShows ShowsSD { get; set; } = new PPVShows();
    }

    public class PPVShows
    {
        /// <summary>
        /// The "data" wrapper mirrors the top-level layout; an empty list means the event lists no
        /// showtimes of that kind.
        /// </summary>
        [JsonProperty ("data")]
        public List<PPVShow> Data { get; set; } = new List<PPVShow>();
    }

    /// <summary>
    /// Points at a showtime in Included by its Id.
    /// </summary>
    public class PPVShow
    {
        [JsonProperty ("id")]
        public string Id { get; set; } = "";
    }

    /// <summary>
    /// One showtime of an event.
    /// </summary>
    public class PPVIncluded
    {
        [JsonProperty ("id")]
        public string Id { get; set; } = "";

        [JsonProperty ("attributes")]
        public PPVIncludedAttributes Attributes { get; set; } = new PPVIncludedAttributes();
    }

    public class PPVIncludedAttributes
    {
        /// <summary>
        /// Month/day/year, e.g. "3/15/2024".
        /// </summary>
        [JsonProperty ("date")]
        public string Date { get; set; } = "";

        /// <summary>
        /// Time, like Date, stays text, so any comparison or sorting needs parsing first.
        /// </summary>
        [JsonProperty ("time")]
        public string Time { get; set; } = "";

        [JsonProperty ("channel")]
        public string Channel { get; set; } = "";

        /// <summary>
        /// The text "true" or "false".
        /// </summary>
        [JsonProperty ("hd")]
        public string HD { get; set; } = "";

        /// <summary>
        /// Price is text as well and must be parsed before any arithmetic.
        /// </summary>
        [JsonProperty ("price")]
        public string Price { get; set; } = "";

        [JsonProperty ("titleCode")]
        public string TitleCode { get; set; } = "";

        [JsonProperty ("showNumber")]
        public string ShowNumber { get; set; } = "";
    }
}
