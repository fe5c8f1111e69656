using System.Runtime.Serialization;

namespace Admin_Panel_Escrow.Objects
{
    /// <summary>
    /// Deposit record as sent by the server. Amount stays a string, so callers parse it with a '.'
    /// separator as the finance totals do.
    /// </summary>
    [DataContract]
    public class Deposit
    {
        [DataMember]
        public int id;

        [DataMember]
        public int user_id;

        [DataMember]
        public string status;

        [DataMember]
        public string currency_name;

        [DataMember]
        public string txn_id;

        [DataMember]
        public string address;

        [DataMember]
        public string tag;

        [DataMember]
        public string amount;

        [DataMember]
        public string created_at;

        public Deposit() { }
    }
}
