using Admin_Panel_Escrow.Objects;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Admin_Panel_Escrow.HttpDataFeed.JSON.JsonObjects
{
    /// <summary>
    /// Shape of the user list reply; member names match the JSON keys.
    /// </summary>
    [DataContract]
    class Users
    {
        [DataMember]
        public string status { get; set; }
        [DataMember]
        public List<User> users { get; set; }
    }
}
