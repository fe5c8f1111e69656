/*
 * Joins Key and Value into one query pair, so "id" and "5" give "id=5", with neither part escaped.
 */
namespace Admin_Panel_Escrow.HttpDataFeed.RequestObjects
{
    class Param
    {
        public string Key { get; set; }
        public string Value { get; set; }

        public string GetURIParam()
        {
            return Key + "=" + Value;
        }
    }
}
