/*
 * One stored value: an Int32 Index and a Decimal Value under IDbNodeId.
 */
using System;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_ValueList : IDbNodeId
    {
        Int32 Index { get; }
        Decimal Value { get; }
    }
}
