/*
 * Models the answer for the latest e-sign document as nested data, then attributes, then a list of
 * sections. Each level starts allocated, so reading Data.Attributes.Sections does not meet a null
 * when those keys are absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolraFen.ViewModels.API
{
    /// <summary>
    /// Latest version of an e-sign document (JSON:API); each section's body is HTML.
    /// </summary>
    public class Esign_LatestDocument_1
    {
        [JsonProperty ("data")]
        public Esign_LatestDocument_Data_1 Data { get; set; } = new Esign_LatestDocument_Data_1();
    }

    public class Esign_LatestDocument_Data_1
    {
        [JsonProperty ("attributes")]
        public Esign_LatestDocument_Attributes_1 Attributes { get; set; } = new Esign_LatestDocument_Attributes_1();
    }

    public class Esign_LatestDocument_Attributes_1
    {
        /// <summary>
        /// Deserializing keeps the answer's order, so joining the bodies gives the document's
        /// sections in sequence.
        /// </summary>
        [JsonProperty ("sections")]
        public List<Esign_LatestDocument_Section_1> Sections { get; set; } = new List<Esign_LatestDocument_Section_1>();
    }

    public class Esign_LatestDocument_Section_1
    {
        [JsonProperty ("body")]
        public string Body { get; set; } = "";
    }
}
