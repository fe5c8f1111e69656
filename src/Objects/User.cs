using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Admin_Panel_Escrow.Objects
{
    /// <summary>
    /// User record as sent by the server. Properties, since the grids bind them.
    /// </summary>
    [DataContract]
    public class User
    {
        [DataMember]
        public int id { get; set; }
        [DataMember]
        public string name { get; set; }
        [DataMember]
        public string email { get; set; }
        [DataMember]
        public string created_at { get; set; }
        /// <summary>
        /// Ids of the invited users, as strings.
        /// </summary>
        [DataMember]
        public List<string> referrals { get; set; }
        [DataMember]
        public string service_percent { get; set; }
        [DataMember]
        public bool is_online { get; set; }
        [DataMember]
        public bool ga { get; set; }
        [DataMember]
        public bool is_banned { get; set; }
    }
}
