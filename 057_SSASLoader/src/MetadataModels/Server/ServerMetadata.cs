/*
 * Server-level model whose scalar properties come from mapping, while its databases, roles, server
 * properties and traces are loaded lazily. On first read, each of those four getters calls
 * SSASConnection.Instance with Name, maps the matching collection with the static AutoMapper
 * Mapper, and caches the result in a private field. So Name must be set, and the mappings for
 * these types must be configured, before any of the four lists is read. [IgnoreMap] keeps
 * AutoMapper away from these lazy properties when the server object itself is mapped.
 */
using System;
using System.Collections.Generic;
using AutoMapper;
using SSASLoader.MetadataEnums;
using SSASLoader.MetadataModels.Server.Database;
using SSASLoader.MetadataModels.Server.Role;
using SSASLoader.MetadataModels.Server.ServerProperty;
using SSASLoader.MetadataModels.Server.Trace;
using SSASLoader.Worker;

namespace SSASLoader.MetadataModels.Server
{
    public class ServerMetadata : MetadataBase
    {
        /// <summary>
        /// Backing caches for the four lazy lists; null means not loaded yet. Nothing here resets
        /// them, so a loaded list is reused for the life of this object, even if Name changes
        /// later.
        /// </summary>
        private List<DatabaseMetadata> m_databases;
        private List<ServerRoleMetadata> m_roles;
        private List<ServerPropertyMetadata> m_serverProperties;
        private List<TraceMetadata> m_traces;
        public bool CaptureXml { get; set; }
        public bool Connected { get; set; }
        public string ConnectionString { get; set; }
        [IgnoreMap] public List<DatabaseMetadata> Databases
        {
            get
            {
                // If Instance or the mapping throws, the field stays null and the next read tries
                // again.
                if (m_databases == null)
                {
                    m_databases =
                        Mapper.Map<List<DatabaseMetadata>>(
                            SSASConnection.Instance(Name, true).Databases);
                }

                return m_databases;
            }
        }
        public int DefaultCompatibilityLevel { get; set; }
        public ServerEditionMetadata Edition { get; set; }
        public long EditionId { get; set; }
        public string Name { get; set; }
        public string ProductLevel { get; set; }
        public string ProductName { get; set; }
        [IgnoreMap] public List<ServerRoleMetadata> Roles
        {
            get
            {
                if (m_roles == null)
                {
                    m_roles =
                        Mapper.Map<List<ServerRoleMetadata>>(
                            SSASConnection.Instance(Name, true).Roles);
                }

                return m_roles;
            }
        }
        public string ServerLocation { get; set; }
        public ServerModeMetadata ServerMode { get; set; }
        [IgnoreMap] public List<ServerPropertyMetadata> ServerProperties
        {
            get
            {
                // ServerProperties is read through a cast to
                // Microsoft.AnalysisServices.Core.Server. The object returned by Instance must
                // therefore be of that type, or the cast throws before anything is cached.
                if (m_serverProperties == null) m_serverProperties =
                    Mapper.Map<List<ServerPropertyMetadata>>(((Microsoft.AnalysisServices.Core.Server)SSASConnection.Instance(Name, true))
                        .ServerProperties);

                return m_serverProperties;
            }
        }
        public string SessionId { get; set; }

        [IgnoreMap] public List<TraceMetadata> Traces
        {
            get
            {
                // Each of the four getters passes true as the second argument to Instance.
                if (m_traces == null)
                {
                    m_traces =
                        Mapper.Map<List<TraceMetadata>>(
                            SSASConnection.Instance(Name, true).Traces);
                }

                return m_traces;
            }
        }
        public string Version { get; set; }
    }
}
