using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolraFen.ViewModels.API
{
    #region Order

    /// <summary>
    /// Body of a new order (sent as ApiDataRequest.data). orderType "U" is an upgrade.
    /// </summary>
    public class CreateOrderRequest
    {
        [JsonProperty ("type")]
        public string type { get; set; } = "order";

        [JsonProperty ("attributes")]
        public CreateOrderRequest_Attributes attributes { get; set; } = new CreateOrderRequest_Attributes();
    }

    public class CreateOrderRequest_Attributes
    {
        [JsonProperty ("accountNumber")]
        public int accountNumber { get; set; }

        [JsonProperty ("orderType")]
        public string orderType { get; set; } = "";
    }

    /// <summary>
    /// The order resource that the create, pre-commit and commit calls answer with.
    /// </summary>
    public class Order_Data
    {
        [JsonProperty ("type")]
        public string type { get; set; } = "order";

        [JsonProperty ("id")]
        public string id { get; set; } = "";
    }

    public class CreateOrderResult
    {
        [JsonProperty ("data")]
        public Order_Data data { get; set; } = new Order_Data();
    }

    public class Order_PreCommitResults
    {
        [JsonProperty ("data")]
        public Order_Data data { get; set; } = new Order_Data();
    }

    public class Order_CommitResults
    {
        [JsonProperty ("data")]
        public Order_Data data { get; set; } = new Order_Data();
    }

    #endregion

    #region Occurrences and products

    /// <summary>
    /// An order's service occurrence with the products available to add to it.
    /// </summary>
    public class Order_OccuranceResult
    {
        [JsonProperty ("data")]
        public Order_Occurance_Data data { get; set; } = new Order_Occurance_Data();
    }

    public class Order_Occurance_Data
    {
        [JsonProperty ("type")]
        public string type { get; set; } = "occurrence";

        [JsonProperty ("id")]
        public string id { get; set; } = "";

        [JsonProperty ("relationships")]
        public Order_Occurance_Relationships relationships { get; set; } = new Order_Occurance_Relationships();
    }

    public class Order_Occurance_Relationships
    {
        [JsonProperty ("available")]
        public Order_Occurance_Available available { get; set; } = new Order_Occurance_Available();
    }

    public class Order_Occurance_Available
    {
        [JsonProperty ("data")]
        public List<Order_Occurance_Product> data { get; set; } = new List<Order_Occurance_Product>();
    }

    /// <summary>
    /// A product that can be added. meta.campaignRate replaces meta.rate while onCampaignNow is "Y".
    /// </summary>
    public class Order_Occurance_Product
    {
        [JsonProperty ("type")]
        public string type { get; set; } = "product";

        [JsonProperty ("id")]
        public string id { get; set; } = "";

        [JsonProperty ("meta")]
        public Order_Occurance_ProductMeta meta { get; set; } = new Order_Occurance_ProductMeta();
    }

    public class Order_Occurance_ProductMeta
    {
        [JsonProperty ("rate")]
        public float rate { get; set; }

        [JsonProperty ("campaignRate")]
        public float campaignRate { get; set; }

        [JsonProperty ("onCampaignNow")]
        public string onCampaignNow { get; set; } = "";
    }

    /// <summary>
    /// The products to put on an occurrence, by id.
    /// </summary>
    public class AddProductRequest
    {
        [JsonProperty ("data")]
        public List<AddProductRequest_Data> data { get; set; } = new List<AddProductRequest_Data>();
    }

    public class AddProductRequest_Data
    {
        [JsonProperty ("type")]
        public string type { get; set; } = "product";

        [JsonProperty ("id")]
        public string id { get; set; } = "";
    }

    /// <summary>
    /// The products now on the occurrence.
    /// </summary>
    public class AddProductResults
    {
        [JsonProperty ("data")]
        public List<AddProductRequest_Data> data { get; set; } = new List<AddProductRequest_Data>();
    }

    #endregion
}
