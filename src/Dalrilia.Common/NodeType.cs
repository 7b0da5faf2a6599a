namespace Dalrilia.Common
{
    /// <summary>
    /// The kinds of node. DalriliaDb.GetTableName(NodeType) reads value / 10000 as the member named
    /// for a type's table, so the kinds stored in one table sit in that table's block.
    /// </summary>
    public enum NodeType
    {
        FormulaOperand = 1,
        HotLinkDetails = 2,
        Report = 3,

        RhsSpecialRate = 100,
        RhsSpecialRateCommunity,
        RhsSpecialAllComponents,
        RhsSpecialControllables,
        RhsControllablesPercentage,
        EmployeesFromInventoryUsage,
        EmployeesFromMaterialsManufactured,
        CalcBasicsStandard,
        LhsEmployeesEntry,
        LhsAdjustmentAsPercentage,
        LhsCustomInflation,
        LhsPercentageModifier,
        LhsAssets,
        LhsReceipts,
        NumberOfPeriods,
        ODLimit,

        // FormulaOperand.OperatorType
        Plus = 10001,
        Minus,
        Multiplication,
        Divide,
        Open,
        Close,

        // HotLinkDetails.HotLinkDataSourceType
        Excel = 20001,
        Dalrilia,

        // Report.ReportType
        BsCombinedVariance = 30001,
        CfCombinedVariance,
        FfCombinedVariance,
        PlCombinedVariance,
        PlDpCombinedVariance,
    }
}
