/*
 * Data contracts for a dispute's chat media: a list of attached files, each with a url and a name,
 * and a list of message bodies. MsgStruct wraps a single body under a message member. These types
 * put their DataMember marks on public fields, not properties.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Admin_Panel_Escrow.Objects
{
    [DataContract]
    public class Media
    {
        [DataContract]
        public class File
        {
            [DataMember]
            public string url;
            [DataMember]
            public string name;
        }
        [DataMember]
        public List<File> files;

        /// <summary>
        /// Wraps exactly one MsgBody, for payloads that carry one message rather than the messages
        /// list.
        /// </summary>
        [DataContract]
        public class MsgStruct
        {
            [DataMember]
            public MsgBody message;
        }

        [DataContract]
        public class MsgBody
        {
            [DataMember]
            public int id;
            [DataMember]
            public int dispute_id;
            /// <summary>
            /// A string here, while id and dispute_id are ints, so comparing it with int ids needs
            /// a conversion.
            /// </summary>
            [DataMember]
            public string user_id;
            [DataMember]
            public string type;
            [DataMember]
            public string created_at; 
            [DataMember]
            public string msg; 
            [DataMember]
            public bool is_service_msg;
        }

        [DataMember]
        public List<MsgBody> messages;

        public Media()
        {
        }
    }
}
