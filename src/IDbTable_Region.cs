/*
 * Region defaults on IDbNodeId: short and native names, default receipt, payment and stock-on-hand
 * days, a sales tax scheme and payment type, and depreciation and allowance values.
 */
using System;
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_Region : IDbNodeId
    {
        String ShortName { get; }
        String NativeName { get; }

        /// <summary>
        /// These day counts are plain Int32, so the type itself sets no range on them.
        /// </summary>
        Int32 DefaultReceiptsDaysCredit { get; }
        Int32 DefaultPaymentsDaysCredit { get; }
        Int32 DefaultStockOnHandDays { get; }

        SalesTaxScheme DefaultSalesTaxScheme { get; }
        NodeType DefaultSalesTaxPayment { get; }

        NodeType DefaultDepreciationMethod { get; }
        Decimal DefaultDepreciationPercent { get; }   

        Decimal DefaultPersonalAllowanceLimit { get; }
        Decimal DefaultAllowanceDeminishingRate { get; }
    }
}
