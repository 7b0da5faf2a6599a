/*
 * Budget data row contract: the section and record ids are read-only, while the derivation type
 * and sub-type can be set.
 */
using System;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_BudgetData : IDbForecastNodeId
    {
        Int32? SectionNodeId { get; }
        Int32? RecordNodeId { get; }
        Common.NodeType DerivationType { get; set; }
        Common.NodeType DerivationSubType { get; set; }
    }
}
