/*
 * Holds the JSON:API shapes of the identity calls in three groups: reads of a user, its
 * sub-accounts and parental controls; writes that create a sub-account or patch a user or parental
 * controls; and sign-in help bodies that carry a username. A read pairs a data resource with an
 * included list, and a user's controls are found by matching an included item's Id to the user.
 * Several types inherit or reuse others, so children, the single-controls read and the child
 * update share fields with the user types. Create attributes default to "" or 0, while update
 * attributes default to null and are dropped when left null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SolraFen.ViewModels.API.Envoy
{
    #region Read

    /// <summary>
    /// A user with, when asked for with include=parentalControls, its parental controls in Included.
    /// </summary>
    public class Identity_GetUser_1
    {
        /// <summary>
        /// Starts as an empty resource, so Data.Attributes can be read without a null check when
        /// the answer has no data key.
        /// </summary>
        [JsonProperty ("data")]
        public Identity_GetUser_Data_1 Data { get; set; } = new Identity_GetUser_Data_1();

        /// <summary>
        /// Stays empty when the answer has no included key, so a caller finds no parental controls
        /// rather than a null list.
        /// </summary>
        [JsonProperty ("included")]
        public List<Identity_GetUser_Included_1> Included { get; set; } = new List<Identity_GetUser_Included_1>();
    }

    /// <summary>
    /// A user resource; Id is the username.
    /// </summary>
    public class Identity_GetUser_Data_1
    {
        /// <summary>
        /// The "user" default only matters for objects built in code; a read overwrites it with the
        /// type the answer sends.
        /// </summary>
        [JsonProperty ("type")]
        public string Type { get; set; } = "user";

        [JsonProperty ("id")]
        public string Id { get; set; } = "";

        [JsonProperty ("attributes")]
        public Identity_GetUser_Attributes_1 Attributes { get; set; } = new Identity_GetUser_Attributes_1();
    }

    /// <summary>
    /// All five default to "", so a missing attribute reads as empty text, not null.
    /// </summary>
    public class Identity_GetUser_Attributes_1
    {
        [JsonProperty ("username")]
        public string Username { get; set; } = "";

        [JsonProperty ("accountNumber")]
        public string AccountNumber { get; set; } = "";

        [JsonProperty ("firstName")]
        public string FirstName { get; set; } = "";

        [JsonProperty ("lastName")]
        public string LastName { get; set; } = "";

        [JsonProperty ("email")]
        public string Email { get; set; } = "";
    }

    /// <summary>
    /// An included resource of Type "parentalControls"; Id is the username it belongs to.
    /// </summary>
    public class Identity_GetUser_Included_1
    {
        /// <summary>
        /// A read takes the answer's type, so checking Type tells parental controls apart from any
        /// other included kind.
        /// </summary>
        [JsonProperty ("type")]
        public string Type { get; set; } = "parentalControls";

        [JsonProperty ("id")]
        public string Id { get; set; } = "";

        [JsonProperty ("attributes")]
        public Identity_ParentalControls_Attributes_1 Attributes { get; set; } = new Identity_ParentalControls_Attributes_1();
    }

    /// <summary>
    /// Ratings are lower-case entries of Config.ParentalTVRatings / ParentalMovieRatings; the
    /// Allow flags are "1" or "0".
    /// </summary>
    public class Identity_ParentalControls_Attributes_1
    {
        [JsonProperty ("parentalTv")]
        public string ParentalTv { get; set; } = "";

        [JsonProperty ("parentalMovie")]
        public string ParentalMovie { get; set; } = "";

        /// <summary>
        /// Both flags are the strings "1" or "0", not booleans, so bool.Parse would throw on them;
        /// compare the text with "1" instead.
        /// </summary>
        [JsonProperty ("allowUnrated")]
        public string AllowUnrated { get; set; } = "";

        [JsonProperty ("allowNsfw")]
        public string AllowNsfw { get; set; } = "";
    }

    /// <summary>
    /// A user's sub-accounts, with their parental controls in Included (matched by Id).
    /// </summary>
    public class Identity_GetUserChildren_1
    {
        [JsonProperty ("data")]
        public List<Identity_GetUserChildren_Data_1> Data { get; set; } = new List<Identity_GetUserChildren_Data_1>();

        [JsonProperty ("included")]
        public List<Identity_GetUserChildren_Included_1> Included { get; set; } = new List<Identity_GetUserChildren_Included_1>();
    }

    /// <summary>
    /// Adds nothing, so a child reads exactly like a user, including the "user" type default.
    /// </summary>
    public class Identity_GetUserChildren_Data_1 : Identity_GetUser_Data_1
    {
    }

    /// <summary>
    /// Same shape as a user's included controls, so the same lookup by Id works for each child.
    /// </summary>
    public class Identity_GetUserChildren_Included_1 : Identity_GetUser_Included_1
    {
    }

    public class Identity_GetParentalControls_1
    {
        /// <summary>
        /// Reuses the included-item type as its top-level data, so its Id means the same as an
        /// included entry's Id.
        /// </summary>
        [JsonProperty ("data")]
        public Identity_GetUser_Included_1 Data { get; set; } = new Identity_GetUser_Included_1();
    }

    #endregion

    #region Write

    /// <summary>
    /// A new sub-account (IsParent 0) under ParentAccountNumber.
    /// </summary>
    public class Identity_CreateUser_1
    {
        [JsonProperty ("data")]
        public Identity_CreateUser_Data_1 Data { get; set; } = new Identity_CreateUser_Data_1();
    }

    public class Identity_CreateUser_Data_1
    {
        [JsonProperty ("type")]
        public string Type { get; set; } = "user";

        [JsonProperty ("attributes")]
        public Identity_CreateUser_Attributes_1 Attributes { get; set; } = new Identity_CreateUser_Attributes_1();
    }

    /// <summary>
    /// With "" and 0 defaults rather than null, unset attributes still carry a value: a first name
    /// left unset goes out as "".
    /// </summary>
    public class Identity_CreateUser_Attributes_1
    {
        [JsonProperty ("username")]
        public string Username { get; set; } = "";

        [JsonProperty ("parentAccountNumber")]
        public string ParentAccountNumber { get; set; } = "";

        /// <summary>
        /// An int rather than a bool, so it is written as a number; the 0 default gives the
        /// sub-account case.
        /// </summary>
        [JsonProperty ("isParent")]
        public int IsParent { get; set; }

        [JsonProperty ("firstName")]
        public string FirstName { get; set; } = "";

        [JsonProperty ("lastName")]
        public string LastName { get; set; } = "";

        [JsonProperty ("email")]
        public string Email { get; set; } = "";
    }

    /// <summary>
    /// A partial update (PATCH): attributes left null are not sent and stay as they are.
    /// </summary>
    public class Identity_UpdateUser_1
    {
        [JsonProperty ("data")]
        public Identity_UpdateUser_Data_1 Data { get; set; } = new Identity_UpdateUser_Data_1();
    }

    public class Identity_UpdateUser_Data_1
    {
        [JsonProperty ("type")]
        public string Type { get; set; } = "user";

        /// <summary>
        /// Unlike the attributes, it starts as "" rather than null, so it has no null-dropping
        /// rule.
        /// </summary>
        [JsonProperty ("id")]
        public string Id { get; set; } = "";

        [JsonProperty ("attributes")]
        public Identity_UpdateUser_Attributes_1 Attributes { get; set; } = new Identity_UpdateUser_Attributes_1();
    }

    /// <summary>
    /// Password1 and Password2 are the new password and its confirmation.
    /// </summary>
    public class Identity_UpdateUser_Attributes_1
    {
        /// <summary>
        /// Example: setting only Email serializes the attributes as {"email": value}; both
        /// passwords, left null, are omitted.
        /// </summary>
        [JsonProperty ("email", NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }

        /// <summary>
        /// Each password is dropped on its own when null, so setting just one sends just that key.
        /// </summary>
        [JsonProperty ("password1", NullValueHandling = NullValueHandling.Ignore)]
        public string Password1 { get; set; }

        [JsonProperty ("password2", NullValueHandling = NullValueHandling.Ignore)]
        public string Password2 { get; set; }
    }

    /// <summary>
    /// Adds nothing to Identity_UpdateUser_1, so the same partial-update rules hold for a
    /// sub-account.
    /// </summary>
    public class Identity_UpdateUserChild_1 : Identity_UpdateUser_1
    {
    }

    /// <summary>
    /// A partial update (PATCH) of Data.Id's parental controls: attributes left null are not sent.
    /// </summary>
    public class Identity_UpdateParentalControls_1
    {
        [JsonProperty ("data")]
        public Identity_UpdateParentalControls_Data_1 Data { get; set; } = new Identity_UpdateParentalControls_Data_1();
    }

    public class Identity_UpdateParentalControls_Data_1
    {
        [JsonProperty ("type")]
        public string Type { get; set; } = "parentalControls";

        [JsonProperty ("id")]
        public string Id { get; set; } = "";

        [JsonProperty ("attributes")]
        public Identity_UpdateParentalControls_Attributes_1 Attributes { get; set; } = new Identity_UpdateParentalControls_Attributes_1();
    }

    public class Identity_UpdateParentalControls_Attributes_1
    {
        /// <summary>
        /// parentalAccountNumber exists only on this update side; no read type here maps it.
        /// </summary>
        [JsonProperty ("parentalAccountNumber", NullValueHandling = NullValueHandling.Ignore)]
        public string ParentalAccountNumber { get; set; }

        /// <summary>
        /// Example: setting only ParentalTv sends attributes {"parentalTv": value}, leaving the
        /// movie rating and both flags untouched.
        /// </summary>
        [JsonProperty ("parentalTv", NullValueHandling = NullValueHandling.Ignore)]
        public string ParentalTv { get; set; }

        [JsonProperty ("parentalMovie", NullValueHandling = NullValueHandling.Ignore)]
        public string ParentalMovie { get; set; }

        /// <summary>
        /// Same string type as the read flags, so a value read back can be written here unchanged.
        /// </summary>
        [JsonProperty ("allowUnrated", NullValueHandling = NullValueHandling.Ignore)]
        public string AllowUnrated { get; set; }

        [JsonProperty ("allowNsfw", NullValueHandling = NullValueHandling.Ignore)]
        public string AllowNsfw { get; set; }
    }

    #endregion

    #region Sign-in help

    /// <summary>
    /// The sign-in help bodies are flat: the username sits at the top level, not under data and
    /// attributes.
    /// </summary>
    public class Identity_RecoverPassword_1
    {
        [JsonProperty ("username")]
        public string Username { get; set; } = "";
    }

    public class Identity_ResendConfirmation_1
    {
        [JsonProperty ("username")]
        public string Username { get; set; } = "";
    }

    #endregion
}
