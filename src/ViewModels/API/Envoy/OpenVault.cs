using System.Collections.Generic;
using System.Xml.Serialization;

namespace SolraFen.ViewModels.API.Envoy
{
    /// <summary>
    /// The usage meter's XML answer: one &lt;result&gt; per month under &lt;usage&gt;.
    /// </summary>
    [XmlRoot ("usage")]
    public class OpenVault_GetBandwidth_1
    {
        [XmlElement ("result")]
        public List<OpenVault_GetBandwidth_Usage_1> Results { get; set; } = new List<OpenVault_GetBandwidth_Usage_1>();
    }

    /// <summary>
    /// One month of usage. Period is a date in that month; the octet counts are whole numbers of
    /// bytes; the *Txt fields are ready-to-show texts such as "120.5 GB".
    /// </summary>
    public class OpenVault_GetBandwidth_Usage_1
    {
        [XmlElement ("period")]
        public string Period { get; set; } = "";

        [XmlElement ("totalDnOctets")]
        public string TotalDnOctets { get; set; } = "";

        [XmlElement ("totalUpOctets")]
        public string TotalUpOctets { get; set; } = "";

        [XmlElement ("totalOctetsTxt")]
        public string TotalOctetsTxt { get; set; } = "";

        [XmlElement ("quotaTxt")]
        public string QuotaTxt { get; set; } = "";

        [XmlElement ("remainingTxt")]
        public string RemainingTxt { get; set; } = "";
    }

    /// <summary>
    /// The network report's XML answer. No screen reads it yet.
    /// </summary>
    [XmlRoot ("report")]
    public class OpenVault_GetReport_1
    {
    }
}
