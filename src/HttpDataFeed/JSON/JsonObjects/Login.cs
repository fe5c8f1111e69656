using System.Runtime.Serialization;

namespace Admin_Panel_Escrow.HttpDataFeed.JSON.JsonObjects
{
    /// <summary>
    /// Shape of the sign-in reply; token is missing when the server refuses the credentials.
    /// </summary>
    [DataContract]
    class Login
    {
        [DataMember]
        public string status { get; set; }
        [DataMember]
        public string token { get; set; }
    }
}
