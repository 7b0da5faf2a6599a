/*
 * Conversion settings built on IDbReference. TargetLastUpdated and the two interest Decimals can
 * be set, while the negate, multiplier and date-match options are read-only.
 */
using System;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_ForecastConversion : IDbReference
    {
        Boolean NegateData { get; }
        Int32 Multiplier { get; }
        Boolean AutoDateMatch { get; }
        Int32? TargetFirstDataPeriodIndex { get; }
        DateTime TargetLastUpdated { get; set; }
        Decimal MinorityInterest { get; set; }
        Decimal AssociateInterest { get; set; }
    }
}
