/*
 * Shape of the deposits response: a status string next to the list of Deposit items that
 * DepositController returns.
 */
using Admin_Panel_Escrow.Objects;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Admin_Panel_Escrow.HttpDataFeed.JSON.JsonObjects
{
    [DataContract]
    class Deposits
    {
        [DataMember]
        public string status { get; set; }
        [DataMember]
        public List<Deposit> deposits { get; set; }
    }
}
