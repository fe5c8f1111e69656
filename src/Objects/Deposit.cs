/*
 * Data contract for one deposit record, with each DataMember property serialized under its own
 * name. Amount and created_at are kept as strings, so any code that does arithmetic or date logic
 * on them must parse them first.
 */
using System.Runtime.Serialization;

namespace Admin_Panel_Escrow.Objects
{
    [DataContract]
    public class Deposit
    {
        [DataMember]
        public int id { get; set; }

        [DataMember]
        public int user_id { get; set; }

        [DataMember]
        public string status { get; set; }

        [DataMember]
        public string currency_name { get; set; }

        [DataMember]
        public string txn_id { get; set; }

        [DataMember]
        public string address { get; set; }

        [DataMember]
        public string tag { get; set; }

        [DataMember]
        public string amount { get; set; }

        [DataMember]
        public string created_at { get; set; }

        /// <summary>
        /// The parameterless constructor lets code create an empty deposit and set its members
        /// afterwards.
        /// </summary>
        public Deposit() { }
    }
}
