using Admin_Panel_Escrow.Objects;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Admin_Panel_Escrow.HttpDataFeed.JSON.JsonObjects
{
    /// <summary>
    /// Shape of the purse list reply; member names match the JSON keys.
    /// </summary>
    [DataContract]
    class Purses
    {
        [DataMember]
        public string status { get; set; }
        [DataMember]
        public List<Purse> purses { get; set; }
    }
}
