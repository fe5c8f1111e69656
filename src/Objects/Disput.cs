/*
 * Data contract for a dispute record. Only DataMember members take part in contract serialization,
 * so DisputUser, DisputArbitr, DisputDeal and user_name are left out; WorkWindow.generateDisput
 * fills the three object links from lists that are already loaded.
 */
using System;
using System.Runtime.Serialization;

namespace Admin_Panel_Escrow.Objects
{
    [DataContract]
    public class Disput
    {
        [DataMember]
        public int id { get; set; }
        [DataMember]
        public String message { get; set; }
        [DataMember]
        public String type { get; set; }
        [DataMember]
        public String status { get; set; }
        [DataMember]
        public int user_id { get; set; }
        /// <summary>
        /// Not serialized; it holds the user whose id equals user_id, or null if the lookup found
        /// no such user.
        /// </summary>
        public User DisputUser { get; set; }
        public User DisputArbitr { get; set; }
        public string user_name { get; set; }
        [DataMember]
        public int deal_id { get; set; }
        public Admin_Panel_Escrow.Objects.DealObjects.Deal DisputDeal { get; set; }
        [DataMember]
        public String solution { get; set; }
        /// <summary>
        /// A string, while user ids are ints, so lookups compare it with each user id's ToString
        /// form.
        /// </summary>
        [DataMember]
        public String arbiter_id { get; set; }
        [DataMember]
        public String created_at { get; set; }
        [DataMember]
        public String updated_at { get; set; }
        public Disput() { }
    }
   
}
