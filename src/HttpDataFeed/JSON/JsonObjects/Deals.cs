using Admin_Panel_Escrow.Objects.DealObjects;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Admin_Panel_Escrow.HttpDataFeed.JSON.JsonObjects
{
    /// <summary>
    /// Shape of the deal list reply; member names match the JSON keys.
    /// </summary>
    [DataContract]
    class Deals
    {
        [DataMember]
        public string status { get; set; }
        [DataMember]
        public List<Deal> deals { get; set; }
    }
}
