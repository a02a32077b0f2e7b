// Stand-in for the Visual Studio data designer (DDEX) services, which only the running IDE provides: the Server Explorer connection and node interfaces the add-in framework calls.
using System;
using System.Collections.Generic;

namespace Microsoft.VisualStudio.Data.Services
{
    public enum DataConnectionState
    {
        Closed = 0,
        Open = 1,
        Broken = 2
    }

    public class DataConnectionStateChangedEventArgs : EventArgs
    {
        public DataConnectionStateChangedEventArgs(DataConnectionState oldState, DataConnectionState newState)
        {
            OldState = oldState;
            NewState = newState;
        }

        public DataConnectionState OldState { get; }

        public DataConnectionState NewState { get; }
    }

    public delegate void DataConnectionStateChangedEventHandler(object sender, DataConnectionStateChangedEventArgs e);

    public interface IVsDataConnection
    {
        DataConnectionState State { get; }

        string DisplayConnectionString { get; }

        event DataConnectionStateChangedEventHandler StateChanged;

        void EnsureConnected();
    }

    public interface IVsDataObjectIdentifier : IList<object>
    {
    }

    public interface IVsDataObjectType
    {
        string Name { get; }
    }

    public interface IVsDataObjectStore
    {
        string GetDefaultOrdering(string typeName);

        IVsDataObject GetObject(string typeName, object[] identifier);
    }

    public interface IVsDataObject
    {
        IVsDataObjectIdentifier Identifier { get; }

        IVsDataObjectType Type { get; }

        IVsDataObjectStore Store { get; }
    }

    public interface IVsDataExplorerNode
    {
        string Caption { get; }

        string NodeTypeName { get; }

        IVsDataObject Object { get; }

        IVsDataExplorerNode Parent { get; }

        IList<IVsDataExplorerNode> Children { get; }

        IVsDataExplorerConnection ExplorerConnection { get; }

        void Select();
    }

    public interface IVsDataExplorerConnection
    {
        IVsDataConnection Connection { get; }

        IVsDataExplorerNode ConnectionNode { get; }

        IList<IVsDataExplorerNode> SelectedNodes { get; }
    }
}

namespace Microsoft.VisualStudio.Data.Interop
{
    public interface IVsDataConnectionsService
    {
        int Count { get; }

        object GetConnectionHierarchy(int index);
    }
}
