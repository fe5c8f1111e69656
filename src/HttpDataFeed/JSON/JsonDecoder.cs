using Newtonsoft.Json;

namespace Admin_Panel_Escrow.HttpDataFeed.JSON
{
    /// <summary>
    /// Decodes a reply text into T, honouring the [DataContract]/[DataMember] marks it carries.
    /// </summary>
    class JsonDecoder<T>
    {
        private string json;

        public T DecodedObject { get; private set; }

        public JsonDecoder(string json)
        {
            this.json = json;
        }

        public void FromJson()
        {
            DecodedObject = JsonConvert.DeserializeObject<T>(json);
        }
    }
}
