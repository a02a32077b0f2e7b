global using Engine = SelsaRen.Shared.Engine;
global using SelsaRen.Comply.Processor.Distributed.Trace;
global using SelsaRen.Comply.Shared.SqlParsingEngine;
global using SelsaRen.Shared.Engine;
