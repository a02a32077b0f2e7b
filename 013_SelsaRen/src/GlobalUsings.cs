// The Audit actors run on the same task-based actor as the Comply processors (189)
global using Actor = SelsaRen.Comply.Processor.Core.Actor;
