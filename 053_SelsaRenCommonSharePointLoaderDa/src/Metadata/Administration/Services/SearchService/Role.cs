/*
 * IndexQuery (3) equals Index (1) ORed with Query (2) numerically.
 */
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum Role
    {
        None = 0,
        Index = 1,
        Query = 2,
        IndexQuery = 3
    }
}
