using System.IO;
using System.Runtime.Serialization;
using SelsaRen.Comply;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Messages;
using Xunit;

namespace Comply.Tests
{
    public class CommMessageTests
    {
        // The services exchange ReplyMessage<CommMessageBase> over net.tcp, i.e. through the
        // DataContractSerializer with the known types listed on CommMessageBase.
        private static ReplyMessage<CommMessageBase> RoundTrip(ReplyMessage<CommMessageBase> reply)
        {
            var serializer = new DataContractSerializer(typeof(ReplyMessage<CommMessageBase>));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, reply);
                stream.Position = 0;
                return (ReplyMessage<CommMessageBase>)serializer.ReadObject(stream);
            }
        }

        [Fact]
        public void AddInstanceReply_TravelsAsItsOwnMessageType()
        {
            var instance = new InstanceData(new InstanceId(new InstanceName(@"SRV01\SQL2014"), false), @"C:\Data");
            var reply = new ReplyMessage<CommComplyAddMessage>(new CommComplyAddMessage(instance, true)).ConvertToBase();

            var received = RoundTrip(reply);

            Assert.True(received.Success);
            var message = Assert.IsType<CommComplyAddMessage>(received.Message);
            Assert.True(message.LicenseLimitReached);
            Assert.Equal(instance.Instance, message.Instance.Instance);
        }

        [Fact]
        public void FailedReply_KeepsErrorAndIsNoSuccess()
        {
            var reply = ReplyMessage<CommComplyRemoveMessage>.Failure("Instance SRV01 not found").ConvertToBase();

            var received = RoundTrip(reply);

            Assert.False(received.Success);
            Assert.Null(received.Message);
            Assert.Equal("Instance SRV01 not found", received.Error);
        }
    }
}
