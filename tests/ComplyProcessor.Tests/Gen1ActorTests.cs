using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using Xunit;

namespace ComplyProcessor.Tests
{
    public class Gen1ActorTests
    {
        // The gen-1 processor's (187) actors open a package in their constructor, whose hash needs key material missing
        // from the sources: the actor is set up with only what its message pump and stop use, its processor without a
        // dispatcher.
        [Fact]
        public void StoppingAnIdleActorFromAnotherThreadEndsItsPumpThread()
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
            var processorType = Type.GetType("SelsaRen.Comply.Processor.ComplyProcessor, SelsaRen.Comply.Processor", true);
            var assembly = processorType.Assembly;
            var actorBase = assembly.GetType("SelsaRen.Comply.Processor.Actors.Actor", true);
            var factoryType = assembly.GetType("SelsaRen.Comply.Processor.MessageFactory", true);
            var actorTypeEnum = factoryType.GetConstructors(flags)[0].GetParameters()[1].ParameterType;

            var actor = FormatterServices.GetUninitializedObject(assembly.GetType("SelsaRen.Comply.Processor.Actors.StatisticsActor", true));
            assembly.GetType("SelsaRen.Comply.Processor.ComplyProcessorObject", true).GetField("m_parent", flags)
                .SetValue(actor, FormatterServices.GetUninitializedObject(processorType));
            var statisticsActor = Enum.Parse(actorTypeEnum, "StatisticsActor");
            actorBase.GetField("m_type", flags).SetValue(actor, statisticsActor);
            actorBase.GetField("m_messageAddedEvent", flags).SetValue(actor, new ManualResetEvent(false));
            actorBase.GetField("m_messageFactory", flags).SetValue(actor, Activator.CreateInstance(factoryType, flags, null, new[] { actor, statisticsActor }, null));

            Exception pumpError = null;
            var pump = new Thread(() =>
            {
                try
                {
                    actorBase.GetMethod("MessagePump", flags).Invoke(actor, null);
                }
                catch (Exception ex)
                {
                    pumpError = ex;
                }
            }) { IsBackground = true };
            actorBase.GetField("m_thread", flags).SetValue(actor, pump);
            pump.Start();
            Thread.Sleep(200);

            // As Dispose asks it, from the disposing thread while the pump waits for a message.
            actorBase.GetMethod("StopActorThread", flags).Invoke(actor, null);

            Assert.True(pump.Join(5000));
            Assert.Null(pumpError);
            Assert.Null(actorBase.GetField("m_thread", flags).GetValue(actor));
        }
    }
}
