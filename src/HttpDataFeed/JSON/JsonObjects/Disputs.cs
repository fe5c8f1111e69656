using Admin_Panel_Escrow.Objects;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Admin_Panel_Escrow.HttpDataFeed.JSON.JsonObjects
{
    /// <summary>
    /// Shape of the dispute list reply; member names match the JSON keys.
    /// </summary>
    [DataContract]
    class Disputs
    {
        [DataMember]
        public string status { get; set; }
        [DataMember]
        public List<Disput> disputes { get; set; }
    }
}
