using Admin_Panel_Escrow.Objects.OptionalObjects;
using System.Runtime.Serialization;

namespace Admin_Panel_Escrow.Objects.DealObjects
{
    /// <summary>
    /// Deal record as sent by the server. The members without DataMember are not deserialised;
    /// WorkWindow fills them from data and users for the deal grid and the cards.
    /// </summary>
    [DataContract]
    public class Deal
    {
        [DataMember]
        public int id { get; set; }
        [DataMember]
        public string type { get; set; }
        [DataMember]
        public string fee { get; set; }
        [DataMember]
        public string price { get; set; }
        [DataMember]
        public string status { get; set; }
        [DataMember]
        public int countdown { get; set; }
        [DataMember]
        public string created_at { get; set; }
        [DataMember]
        public string updated_at { get; set; }
        [DataMember]
        public string must_be_expired_at { get; set; }
        [DataMember]
        public DealData data { get; set; }
        [DataMember]
        public DealUsers users { get; set; }

        public string amount { get; set; }
        public string direction { get; set; }
        public string crypto { get; set; }
        public string fiat { get; set; }
        public User CryptoUser { get; set; }
        public User FiatUser { get; set; }
    }
}
