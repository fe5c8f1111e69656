/*
 * These tests check the chat path against the API. A message sent by AdminMessage must come back
 * from GetOldMessage. GetFiles must list only the files of the dispute asked for. A Pusher event
 * payload must decode with JsonDecoder<MsgStruct> the way the chat view decodes it.
 */
using Admin_Panel_Escrow.ChatObj;
using Admin_Panel_Escrow.HttpDataFeed;
using Admin_Panel_Escrow.HttpDataFeed.JSON;
using Admin_Panel_Escrow.Objects;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using Xunit;
using static Admin_Panel_Escrow.Objects.Media;

namespace Admin_Panel_Escrow.Tests
{
    [Collection("api")]
    public class ChatTests
    {
        [Fact]
        public void SentMessageComesBackWithTheAdminAsAuthor()
        {
            Data.Instatiate();
            User admin = Client.admin.GetCurrentAdmin();
            // The text mixes Cyrillic with '&', '%' and '?', so characters that need escaping in a
            // form or a URL must survive the round trip unchanged.
            string text = "Проверка оплаты: 0.5 BTC & 100% ?";

            new AdminMessage(admin, text, 3).SendMessage();

            // Last() takes the final entry of dispute 3's history as the message just sent.
            MsgBody sent = new DisputsController().GetOldMessage(3).Last();
            Assert.Equal(text, sent.msg);
            Assert.Equal(admin.id.ToString(), sent.user_id);
            Assert.Equal(3, sent.dispute_id);
        }

        [Fact]
        public void GetFilesGivesTheDisputesFiles()
        {
            Assert.All(new DisputsController().GetFiles(3), x =>
            {
                Assert.True(Uri.IsWellFormedUriString(x.url, UriKind.Absolute));
                Assert.False(String.IsNullOrEmpty(x.name));
            });
            // Assert.All passes on an empty list, so this separate check is what proves that
            // dispute 3 has any files at all.
            Assert.NotEmpty(new DisputsController().GetFiles(3));
            Assert.Empty(new DisputsController().GetFiles(2));
        }

        [Fact]
        public void SimpleCreatedPayloadDecodesAsChatDecodesIt()
        {
            dynamic mess = JObject.Parse("{\"event\":\"msg.simple.created\",\"channel\":\"presence-dispute_chat.3\",\"data\":"
                + "\"{\\\"message\\\":{\\\"id\\\":7,\\\"dispute_id\\\":3,\\\"user_id\\\":\\\"2\\\",\\\"type\\\":\\\"simple\\\","
                + "\\\"created_at\\\":\\\"2026-08-01 12:00:00\\\",\\\"msg\\\":\\\"Оплатил\\\",\\\"is_service_msg\\\":false}}\"}");

            // The event's data is a JSON-encoded string, so ToString on that string token gives
            // the inner text {"message":{...}}, which the decoder then parses.
            var response = new JsonDecoder<MsgStruct>(mess.data.ToString());
            response.FromJson();

            Assert.Equal("Оплатил", response.DecodedObject.message.msg);
            Assert.Equal("2", response.DecodedObject.message.user_id);
            Assert.Equal(3, response.DecodedObject.message.dispute_id);
        }
    }
}
