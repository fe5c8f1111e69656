using System.Runtime.Serialization;

namespace Admin_Panel_Escrow.Objects.OptionalObjects
{
    /// <summary>
    /// The nested "data" part of a deal.
    /// </summary>
    [DataContract]
    public class DealData
    {
        [DataMember]
        public string start_amount { get; set; }
        [DataMember]
        public Location location { get; set; }
        [DataMember]
        public Entity direction { get; set; }
        [DataMember]
        public Entity fiat { get; set; }
        [DataMember]
        public Entity crypto { get; set; }
        [DataMember]
        public Entity exchange { get; set; }
    }

    [DataContract]
    public class Location
    {
        [DataMember]
        public Entity country { get; set; }
        [DataMember]
        public Entity state { get; set; }
        [DataMember]
        public Entity city { get; set; }
    }

    /// <summary>
    /// A named item of a deal: a place, a direction, a currency or an exchange. Places carry only
    /// a name, and an exchange has no code.
    /// </summary>
    [DataContract]
    public class Entity
    {
        [DataMember]
        public int id { get; set; }
        [DataMember]
        public string name { get; set; }
        [DataMember]
        public string code { get; set; }
    }

    /// <summary>
    /// The two sides of a deal; only their user ids are sent.
    /// </summary>
    [DataContract]
    public class DealUsers
    {
        [DataMember]
        public Entity crypto { get; set; }
        [DataMember]
        public Entity fiat { get; set; }
    }
}
