/*
 * Adds a nullable department link and a ShowDepartmentPercentage flag.
 */
using System;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_Section : IDbForecastNodeId
    {
        Int32? DepartmentNodeId { get; }
        Boolean ShowDepartmentPercentage { get; }

 
    }
}
