/*
 * Serializable message holding a list of DataSource objects. The list constructor stores the given
 * list itself, so later changes to it show in the message. The parameterless constructor leaves it
 * null.
 */
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Shared.Types;
using System;

namespace SelsaRen.Comply.Shared.Messages
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class CommGetDataSources : CommMessageBase
    {
        public CommGetDataSources()
        {
            
        }

        public CommGetDataSources(List<DataSource> dataSources)
        {
            DataSources = dataSources;
        }

        public List<DataSource> DataSources { get; set; }
    }
}
