using System.Runtime.Serialization;

namespace Admin_Panel_Escrow.Objects
{
    /// <summary>
    /// One balance of a user. available stays a string with a '.' separator, like Deposit.amount.
    /// </summary>
    [DataContract]
    public class Purse
    {
        [DataMember]
        public string currency_name { get; set; }
        [DataMember]
        public string available { get; set; }
    }
}
