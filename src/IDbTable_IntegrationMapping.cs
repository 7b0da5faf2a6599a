/*
 * Integration mapping entity that adds only a nullable ForecastNodeId to IDbEntity.
 */
using System;
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_IntegrationMapping : IDbEntity
    {
        Int32? ForecastNodeId { get; }
    }
}
