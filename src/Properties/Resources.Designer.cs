namespace Dalrilia.DataAccessLayer.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Dalrilia.DataAccessLayer.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string CreateNodePathSuffix {
            get {
                return ResourceManager.GetString("CreateNodePathSuffix", resourceCulture);
            }
        }

        internal static string DROP_SCRIPT {
            get {
                return ResourceManager.GetString("DROP_SCRIPT", resourceCulture);
            }
        }
        
        internal static string ExonetGLQuery {
            get {
                return ResourceManager.GetString("ExonetGLQuery", resourceCulture);
            }
        }
        
        internal static string fnGetParentFolderbyLevel {
            get {
                return ResourceManager.GetString("fnGetParentFolderbyLevel", resourceCulture);
            }
        }
        
        internal static string GetAllConsolidationValuesSum {
            get {
                return ResourceManager.GetString("GetAllConsolidationValuesSum", resourceCulture);
            }
        }
        
        internal static string GetAllValuesSum {
            get {
                return ResourceManager.GetString("GetAllValuesSum", resourceCulture);
            }
        }
        
        internal static string GRANT_PERMISSION {
            get {
                return ResourceManager.GetString("GRANT_PERMISSION", resourceCulture);
            }
        }
        
        internal static string IntegrationSegments {
            get {
                return ResourceManager.GetString("IntegrationSegments", resourceCulture);
            }
        }
        
        internal static string IntegrationSubAccounts {
            get {
                return ResourceManager.GetString("IntegrationSubAccounts", resourceCulture);
            }
        }
        
        internal static string NIChanges2020 {
            get {
                return ResourceManager.GetString("NIChanges2020", resourceCulture);
            }
        }
        
        internal static string PayeNiChanges2018 {
            get {
                return ResourceManager.GetString("PayeNiChanges2018", resourceCulture);
            }
        }
        
        internal static string PayeNiChanges2019 {
            get {
                return ResourceManager.GetString("PayeNiChanges2019", resourceCulture);
            }
        }
        
        internal static string PayeNiChanges2021 {
            get {
                return ResourceManager.GetString("PayeNiChanges2021", resourceCulture);
            }
        }
        
        internal static string PayeNiChanges2022 {
            get {
                return ResourceManager.GetString("PayeNiChanges2022", resourceCulture);
            }
        }
        
        internal static string PayeNiChanges2023 {
            get {
                return ResourceManager.GetString("PayeNiChanges2023", resourceCulture);
            }
        }
        
        internal static string PayeNiChanges2024 {
            get {
                return ResourceManager.GetString("PayeNiChanges2024", resourceCulture);
            }
        }
        
        internal static string PayeNiChanges2025 {
            get {
                return ResourceManager.GetString("PayeNiChanges2025", resourceCulture);
            }
        }

        internal static string PNLMapping {
            get {
                return ResourceManager.GetString("PNLMapping", resourceCulture);
            }
        }
        
        internal static string SpaceBeforeCaps {
            get {
                return ResourceManager.GetString("SpaceBeforeCaps", resourceCulture);
            }
        }
        
        internal static string stp_AMEND_DATA {
            get {
                return ResourceManager.GetString("stp_AMEND_DATA", resourceCulture);
            }
        }
        
        internal static string stp_AssociateInterestSchedule {
            get {
                return ResourceManager.GetString("stp_AssociateInterestSchedule", resourceCulture);
            }
        }
        
        internal static string stp_AssumptionsReport {
            get {
                return ResourceManager.GetString("stp_AssumptionsReport", resourceCulture);
            }
        }
        
        internal static string stp_BALANCE_ENTRY {
            get {
                return ResourceManager.GetString("stp_BALANCE_ENTRY", resourceCulture);
            }
        }
        
        internal static string stp_BalanceSheet {
            get {
                return ResourceManager.GetString("stp_BalanceSheet", resourceCulture);
            }
        }
        
        internal static string stp_BalanceSheetChartData {
            get {
                return ResourceManager.GetString("stp_BalanceSheetChartData", resourceCulture);
            }
        }
        
        internal static string stp_BalanceSheetForecastSummary {
            get {
                return ResourceManager.GetString("stp_BalanceSheetForecastSummary", resourceCulture);
            }
        }
        
        internal static string stp_CashFlow {
            get {
                return ResourceManager.GetString("stp_CashFlow", resourceCulture);
            }
        }
        
        internal static string stp_CashFlowChartData {
            get {
                return ResourceManager.GetString("stp_CashFlowChartData", resourceCulture);
            }
        }
        
        internal static string stp_ConsolidatedValues {
            get {
                return ResourceManager.GetString("stp_ConsolidatedValues", resourceCulture);
            }
        }
        
        internal static string stp_ConsolidationTree {
            get {
                return ResourceManager.GetString("stp_ConsolidationTree", resourceCulture);
            }
        }
        
        internal static string stp_COPY_VALUES {
            get {
                return ResourceManager.GetString("stp_COPY_VALUES", resourceCulture);
            }
        }
        
        internal static string stp_DailyCashFlow {
            get {
                return ResourceManager.GetString("stp_DailyCashFlow", resourceCulture);
            }
        }
        
        internal static string stp_DATA_LIST {
            get {
                return ResourceManager.GetString("stp_DATA_LIST", resourceCulture);
            }
        }
        
        internal static string stp_DeleteFirstYear {
            get {
                return ResourceManager.GetString("stp_DeleteFirstYear", resourceCulture);
            }
        }
        
        internal static string stp_DeleteNode {
            get {
                return ResourceManager.GetString("stp_DeleteNode", resourceCulture);
            }
        }
        
        internal static string stp_EliminationBalanceSheetSchedule {
            get {
                return ResourceManager.GetString("stp_EliminationBalanceSheetSchedule", resourceCulture);
            }
        }
        
        internal static string stp_EliminationCashFlowSchedule {
            get {
                return ResourceManager.GetString("stp_EliminationCashFlowSchedule", resourceCulture);
            }
        }
        
        internal static string stp_EliminationPnLSchedule {
            get {
                return ResourceManager.GetString("stp_EliminationPnLSchedule", resourceCulture);
            }
        }
        
        internal static string stp_EmployeeSchedule {
            get {
                return ResourceManager.GetString("stp_EmployeeSchedule", resourceCulture);
            }
        }
        
        internal static string stp_EmployeeSchedule_V1 {
            get {
                return ResourceManager.GetString("stp_EmployeeSchedule_V1", resourceCulture);
            }
        }
        
        internal static string stp_ExchangeMovementsSchedule {
            get {
                return ResourceManager.GetString("stp_ExchangeMovementsSchedule", resourceCulture);
            }
        }
        
        internal static string stp_ExportForecast {
            get {
                return ResourceManager.GetString("stp_ExportForecast", resourceCulture);
            }
        }
        
        internal static string stp_FixedAssetSchedule {
            get {
                return ResourceManager.GetString("stp_FixedAssetSchedule", resourceCulture);
            }
        }
        
        internal static string stp_ForecastTreeByGLCode {
            get {
                return ResourceManager.GetString("stp_ForecastTreeByGLCode", resourceCulture);
            }
        }
        
        internal static string stp_ForecastTreeByName {
            get {
                return ResourceManager.GetString("stp_ForecastTreeByName", resourceCulture);
            }
        }
        
        internal static string stp_FundsFlow {
            get {
                return ResourceManager.GetString("stp_FundsFlow", resourceCulture);
            }
        }
        
        internal static string stp_GetAllDecendantForecastNodeIds {
            get {
                return ResourceManager.GetString("stp_GetAllDecendantForecastNodeIds", resourceCulture);
            }
        }
        
        internal static string stp_GetIntegrationGLMappings {
            get {
                return ResourceManager.GetString("stp_GetIntegrationGLMappings", resourceCulture);
            }
        }
        
        internal static string stp_GetMinorityInterestForecasts {
            get {
                return ResourceManager.GetString("stp_GetMinorityInterestForecasts", resourceCulture);
            }
        }
        
        internal static string stp_LoadTree {
            get {
                return ResourceManager.GetString("stp_LoadTree", resourceCulture);
            }
        }
        
        internal static string stp_LoansMadeSchedule {
            get {
                return ResourceManager.GetString("stp_LoansMadeSchedule", resourceCulture);
            }
        }
        
        internal static string stp_LoansReceivedSchedule {
            get {
                return ResourceManager.GetString("stp_LoansReceivedSchedule", resourceCulture);
            }
        }
        
        internal static string stp_MinorityInterestSchedule {
            get {
                return ResourceManager.GetString("stp_MinorityInterestSchedule", resourceCulture);
            }
        }
        
        internal static string stp_OTHER_ASSET_LIABILITY_ENTRY {
            get {
                return ResourceManager.GetString("stp_OTHER_ASSET_LIABILITY_ENTRY", resourceCulture);
            }
        }
        
        internal static string stp_PNL_ENTRY {
            get {
                return ResourceManager.GetString("stp_PNL_ENTRY", resourceCulture);
            }
        }
        
        internal static string stp_ProfitAndLoss {
            get {
                return ResourceManager.GetString("stp_ProfitAndLoss", resourceCulture);
            }
        }
        
        internal static string stp_ProfitAndLossByDepartment {
            get {
                return ResourceManager.GetString("stp_ProfitAndLossByDepartment", resourceCulture);
            }
        }
        
        internal static string stp_ProfitAndLossByTracking {
            get {
                return ResourceManager.GetString("stp_ProfitAndLossByTracking", resourceCulture);
            }
        }
        
        internal static string stp_ProfitAndLossChartData {
            get {
                return ResourceManager.GetString("stp_ProfitAndLossChartData", resourceCulture);
            }
        }
        
        internal static string stp_ProfitAndLossForecastSummary {
            get {
                return ResourceManager.GetString("stp_ProfitAndLossForecastSummary", resourceCulture);
            }
        }
        
        internal static string stp_RECORD_DETAIL {
            get {
                return ResourceManager.GetString("stp_RECORD_DETAIL", resourceCulture);
            }
        }
        
        internal static string stp_RECORD_LIST {
            get {
                return ResourceManager.GetString("stp_RECORD_LIST", resourceCulture);
            }
        }
        
        internal static string stp_ReindexDB {
            get {
                return ResourceManager.GetString("stp_ReindexDB", resourceCulture);
            }
        }
        
        internal static string stp_ResetActualValue {
            get {
                return ResourceManager.GetString("stp_ResetActualValue", resourceCulture);
            }
        }
        
        internal static string stp_ResultNodeIdByBudgetDataType {
            get {
                return ResourceManager.GetString("stp_ResultNodeIdByBudgetDataType", resourceCulture);
            }
        }
        
        internal static string stp_ResultNodeIdByBudgetDataTypeAndCurrency {
            get {
                return ResourceManager.GetString("stp_ResultNodeIdByBudgetDataTypeAndCurrency", resourceCulture);
            }
        }
        
        internal static string stp_SalesTaxSchedule {
            get {
                return ResourceManager.GetString("stp_SalesTaxSchedule", resourceCulture);
            }
        }
        
        internal static string stp_SecondLevelDuplicatesDelete {
            get {
                return ResourceManager.GetString("stp_SecondLevelDuplicatesDelete", resourceCulture);
            }
        }
        
        internal static string stp_StatisticsAndRatios {
            get {
                return ResourceManager.GetString("stp_StatisticsAndRatios", resourceCulture);
            }
        }
        
        internal static string stp_usp_GetDividendForForecast {
            get {
                return ResourceManager.GetString("stp_usp_GetDividendForForecast", resourceCulture);
            }
        }
        
        internal static string stp_usp_GetDividendPaidForSourceForecast {
            get {
                return ResourceManager.GetString("stp_usp_GetDividendPaidForSourceForecast", resourceCulture);
            }
        }
        
        internal static string stp_usp_GetNetProfitandLossForForecast {
            get {
                return ResourceManager.GetString("stp_usp_GetNetProfitandLossForForecast", resourceCulture);
            }
        }
        
        internal static string stp_VarianceBalanceSheet {
            get {
                return ResourceManager.GetString("stp_VarianceBalanceSheet", resourceCulture);
            }
        }
        
        internal static string stp_VarianceCashFlow {
            get {
                return ResourceManager.GetString("stp_VarianceCashFlow", resourceCulture);
            }
        }
        
        internal static string stp_VarianceFundsFlow {
            get {
                return ResourceManager.GetString("stp_VarianceFundsFlow", resourceCulture);
            }
        }
        
        internal static string stp_VarianceProfitAndLoss {
            get {
                return ResourceManager.GetString("stp_VarianceProfitAndLoss", resourceCulture);
            }
        }
        
        internal static string stp_VarianceProfitAndLossByDepartment {
            get {
                return ResourceManager.GetString("stp_VarianceProfitAndLossByDepartment", resourceCulture);
            }
        }
        
        internal static string udf_GetProfitAfterTaxandDividend {
            get {
                return ResourceManager.GetString("udf_GetProfitAfterTaxandDividend", resourceCulture);
            }
        }
        
        internal static string udf_ProntoViewMappingBalanceSheet {
            get {
                return ResourceManager.GetString("udf_ProntoViewMappingBalanceSheet", resourceCulture);
            }
        }
        
        internal static string vAllReportIntegrationView {
            get {
                return ResourceManager.GetString("vAllReportIntegrationView", resourceCulture);
            }
        }
        
        internal static string vAllReportIntegrationViewPronto_YR1 {
            get {
                return ResourceManager.GetString("vAllReportIntegrationViewPronto_YR1", resourceCulture);
            }
        }
        
        internal static string vAllReportIntegrationViewPronto_YR2 {
            get {
                return ResourceManager.GetString("vAllReportIntegrationViewPronto_YR2", resourceCulture);
            }
        }
        
        internal static string vAllReportIntegrationViewPronto_YR3 {
            get {
                return ResourceManager.GetString("vAllReportIntegrationViewPronto_YR3", resourceCulture);
            }
        }
        
        internal static string vAllReportIntegrationViewPronto_YR4 {
            get {
                return ResourceManager.GetString("vAllReportIntegrationViewPronto_YR4", resourceCulture);
            }
        }
        
        internal static string vAllReportIntegrationViewPronto_YR5 {
            get {
                return ResourceManager.GetString("vAllReportIntegrationViewPronto_YR5", resourceCulture);
            }
        }
        
        internal static string vAllReportIntegrationViewPronto_YR6 {
            get {
                return ResourceManager.GetString("vAllReportIntegrationViewPronto_YR6", resourceCulture);
            }
        }
        
        internal static string vAllReportIntegrationViewPronto_YR7 {
            get {
                return ResourceManager.GetString("vAllReportIntegrationViewPronto_YR7", resourceCulture);
            }
        }
        
        internal static string vBalanceSheetReportAllPeriodsIntegrationView {
            get {
                return ResourceManager.GetString("vBalanceSheetReportAllPeriodsIntegrationView", resourceCulture);
            }
        }
        
        internal static string vBalanceSheetReportIntegrationView {
            get {
                return ResourceManager.GetString("vBalanceSheetReportIntegrationView", resourceCulture);
            }
        }
        
        internal static string UKLabels {
            get {
                return ResourceManager.GetString("UKLabels", resourceCulture);
            }
        }
        
        internal static string vBreakEvenSales {
            get {
                return ResourceManager.GetString("vBreakEvenSales", resourceCulture);
            }
        }
        
        internal static string vBudgetData {
            get {
                return ResourceManager.GetString("vBudgetData", resourceCulture);
            }
        }
        
        internal static string vBudgetResult {
            get {
                return ResourceManager.GetString("vBudgetResult", resourceCulture);
            }
        }
        
        internal static string vBudgetResultNodeIdWithData {
            get {
                return ResourceManager.GetString("vBudgetResultNodeIdWithData", resourceCulture);
            }
        }
        
        internal static string vBudgetResultWithBalanceDataAllPeriods {
            get {
                return ResourceManager.GetString("vBudgetResultWithBalanceDataAllPeriods", resourceCulture);
            }
        }
        
        internal static string vBudgetResultWithData {
            get {
                return ResourceManager.GetString("vBudgetResultWithData", resourceCulture);
            }
        }
        
        internal static string vBudgetResultWithDataAllPeriods {
            get {
                return ResourceManager.GetString("vBudgetResultWithDataAllPeriods", resourceCulture);
            }
        }
        
        internal static string vBudgetResultWithDataNoBalance {
            get {
                return ResourceManager.GetString("vBudgetResultWithDataNoBalance", resourceCulture);
            }
        }
        
        internal static string vCashFlowReportIntegrationView {
            get {
                return ResourceManager.GetString("vCashFlowReportIntegrationView", resourceCulture);
            }
        }
        
        internal static string vClosingBank {
            get {
                return ResourceManager.GetString("vClosingBank", resourceCulture);
            }
        }
        
        internal static string vConsolidation {
            get {
                return ResourceManager.GetString("vConsolidation", resourceCulture);
            }
        }
        
        internal static string vConsolidationBreakEvenSales {
            get {
                return ResourceManager.GetString("vConsolidationBreakEvenSales", resourceCulture);
            }
        }
        
        internal static string vConsolidationBudgetResultWithData {
            get {
                return ResourceManager.GetString("vConsolidationBudgetResultWithData", resourceCulture);
            }
        }
        
        internal static string vConsolidationClosingBank {
            get {
                return ResourceManager.GetString("vConsolidationClosingBank", resourceCulture);
            }
        }
        
        internal static string vConsolidationCosts {
            get {
                return ResourceManager.GetString("vConsolidationCosts", resourceCulture);
            }
        }
        
        internal static string vConsolidationCurrentRatio {
            get {
                return ResourceManager.GetString("vConsolidationCurrentRatio", resourceCulture);
            }
        }
        
        internal static string vConsolidationFundsFlowProfitandLoss {
            get {
                return ResourceManager.GetString("vConsolidationFundsFlowProfitandLoss", resourceCulture);
            }
        }
        
        internal static string vConsolidationGrossProfit {
            get {
                return ResourceManager.GetString("vConsolidationGrossProfit", resourceCulture);
            }
        }
        
        internal static string vConsolidationGrossProfitMargin {
            get {
                return ResourceManager.GetString("vConsolidationGrossProfitMargin", resourceCulture);
            }
        }
        
        internal static string vConsolidationInterestCover {
            get {
                return ResourceManager.GetString("vConsolidationInterestCover", resourceCulture);
            }
        }
        
        internal static string vConsolidationInterestExpense {
            get {
                return ResourceManager.GetString("vConsolidationInterestExpense", resourceCulture);
            }
        }
        
        internal static string vConsolidationLiquidRatio {
            get {
                return ResourceManager.GetString("vConsolidationLiquidRatio", resourceCulture);
            }
        }
        
        internal static string vConsolidationNetCost {
            get {
                return ResourceManager.GetString("vConsolidationNetCost", resourceCulture);
            }
        }
        
        internal static string vConsolidationNetCostvGrossProfit {
            get {
                return ResourceManager.GetString("vConsolidationNetCostvGrossProfit", resourceCulture);
            }
        }
        
        internal static string vConsolidationNetCurrentAssets {
            get {
                return ResourceManager.GetString("vConsolidationNetCurrentAssets", resourceCulture);
            }
        }
        
        internal static string vConsolidationNetProfitMargin {
            get {
                return ResourceManager.GetString("vConsolidationNetProfitMargin", resourceCulture);
            }
        }
        
        internal static string vConsolidationNPBIT {
            get {
                return ResourceManager.GetString("vConsolidationNPBIT", resourceCulture);
            }
        }
        
        internal static string vConsolidationNPBT {
            get {
                return ResourceManager.GetString("vConsolidationNPBT", resourceCulture);
            }
        }
        
        internal static string vConsolidationReturnOnCapital {
            get {
                return ResourceManager.GetString("vConsolidationReturnOnCapital", resourceCulture);
            }
        }
        
        internal static string vConsolidationReturnOnNetAssets {
            get {
                return ResourceManager.GetString("vConsolidationReturnOnNetAssets", resourceCulture);
            }
        }
        
        internal static string vConsolidationSales {
            get {
                return ResourceManager.GetString("vConsolidationSales", resourceCulture);
            }
        }
        
        internal static string vConsolidationSalesCover {
            get {
                return ResourceManager.GetString("vConsolidationSalesCover", resourceCulture);
            }
        }
        
        internal static string vConsolidationTotalCreditorsDueAfterOneYear {
            get {
                return ResourceManager.GetString("vConsolidationTotalCreditorsDueAfterOneYear", resourceCulture);
            }
        }
        
        internal static string vConsolidationTotalCreditorsDueWithinOneYear {
            get {
                return ResourceManager.GetString("vConsolidationTotalCreditorsDueWithinOneYear", resourceCulture);
            }
        }
        
        internal static string vConsolidationTotalCurrentAssets {
            get {
                return ResourceManager.GetString("vConsolidationTotalCurrentAssets", resourceCulture);
            }
        }
        
        internal static string vConsolidationTotalCurrentAssetslessStocks {
            get {
                return ResourceManager.GetString("vConsolidationTotalCurrentAssetslessStocks", resourceCulture);
            }
        }
        
        internal static string vConsolidationTotalFixedAssets {
            get {
                return ResourceManager.GetString("vConsolidationTotalFixedAssets", resourceCulture);
            }
        }
        
        internal static string vConsolidationTotalNetAssets {
            get {
                return ResourceManager.GetString("vConsolidationTotalNetAssets", resourceCulture);
            }
        }
        
        internal static string vConsolidationValueList {
            get {
                return ResourceManager.GetString("vConsolidationValueList", resourceCulture);
            }
        }
        
        internal static string vCosts {
            get {
                return ResourceManager.GetString("vCosts", resourceCulture);
            }
        }
        
        internal static string vCurrency {
            get {
                return ResourceManager.GetString("vCurrency", resourceCulture);
            }
        }
        
        internal static string vCurrencyRate {
            get {
                return ResourceManager.GetString("vCurrencyRate", resourceCulture);
            }
        }
        
        internal static string vCurrentRatio {
            get {
                return ResourceManager.GetString("vCurrentRatio", resourceCulture);
            }
        }
        
        internal static string vDepartment {
            get {
                return ResourceManager.GetString("vDepartment", resourceCulture);
            }
        }
        
        internal static string vFolder {
            get {
                return ResourceManager.GetString("vFolder", resourceCulture);
            }
        }
        
        internal static string vForecast {
            get {
                return ResourceManager.GetString("vForecast", resourceCulture);
            }
        }
        
        internal static string vForecastList {
            get {
                return ResourceManager.GetString("vForecastList", resourceCulture);
            }
        }
        
        internal static string vForecastTree {
            get {
                return ResourceManager.GetString("vForecastTree", resourceCulture);
            }
        }
        
        internal static string vForecastTreeByExternalCode {
            get {
                return ResourceManager.GetString("vForecastTreeByExternalCode", resourceCulture);
            }
        }
        
        internal static string vForecastTreeByGLCode {
            get {
                return ResourceManager.GetString("vForecastTreeByGLCode", resourceCulture);
            }
        }
        
        internal static string vForecastTreeByName {
            get {
                return ResourceManager.GetString("vForecastTreeByName", resourceCulture);
            }
        }
        
        internal static string vFundsFlowProfitandLoss {
            get {
                return ResourceManager.GetString("vFundsFlowProfitandLoss", resourceCulture);
            }
        }
        
        internal static string vFundsFlowReportIntegrationView {
            get {
                return ResourceManager.GetString("vFundsFlowReportIntegrationView", resourceCulture);
            }
        }
        
        internal static string vGrossProfit {
            get {
                return ResourceManager.GetString("vGrossProfit", resourceCulture);
            }
        }
        
        internal static string vGrossProfitMargin {
            get {
                return ResourceManager.GetString("vGrossProfitMargin", resourceCulture);
            }
        }
        
        internal static string vInterestCover {
            get {
                return ResourceManager.GetString("vInterestCover", resourceCulture);
            }
        }
        
        internal static string vInterestExpense {
            get {
                return ResourceManager.GetString("vInterestExpense", resourceCulture);
            }
        }
        
        internal static string vLiquidRatio {
            get {
                return ResourceManager.GetString("vLiquidRatio", resourceCulture);
            }
        }
        
        internal static string vMemos {
            get {
                return ResourceManager.GetString("vMemos", resourceCulture);
            }
        }
        
        internal static string vNetCost {
            get {
                return ResourceManager.GetString("vNetCost", resourceCulture);
            }
        }
        
        internal static string vNetCostvGrossProfit {
            get {
                return ResourceManager.GetString("vNetCostvGrossProfit", resourceCulture);
            }
        }
        
        internal static string vNetCurrentAssets {
            get {
                return ResourceManager.GetString("vNetCurrentAssets", resourceCulture);
            }
        }
        
        internal static string vNetProfitMargin {
            get {
                return ResourceManager.GetString("vNetProfitMargin", resourceCulture);
            }
        }
        
        internal static string vNPBIT {
            get {
                return ResourceManager.GetString("vNPBIT", resourceCulture);
            }
        }
        
        internal static string vNPBT {
            get {
                return ResourceManager.GetString("vNPBT", resourceCulture);
            }
        }
        
        internal static string vPensionScheme {
            get {
                return ResourceManager.GetString("vPensionScheme", resourceCulture);
            }
        }
        
        internal static string vPeriod {
            get {
                return ResourceManager.GetString("vPeriod", resourceCulture);
            }
        }
        
        internal static string vPnlReportAllPeriodsIntegrationView {
            get {
                return ResourceManager.GetString("vPnlReportAllPeriodsIntegrationView", resourceCulture);
            }
        }
        
        internal static string vPNLReportIntegrationView {
            get {
                return ResourceManager.GetString("vPNLReportIntegrationView", resourceCulture);
            }
        }
        
        internal static string vQueryResult {
            get {
                return ResourceManager.GetString("vQueryResult", resourceCulture);
            }
        }
        
        internal static string vRecord {
            get {
                return ResourceManager.GetString("vRecord", resourceCulture);
            }
        }
        
        internal static string vReturnOnCapital {
            get {
                return ResourceManager.GetString("vReturnOnCapital", resourceCulture);
            }
        }
        
        internal static string vReturnOnNetAssets {
            get {
                return ResourceManager.GetString("vReturnOnNetAssets", resourceCulture);
            }
        }
        
        internal static string vSales {
            get {
                return ResourceManager.GetString("vSales", resourceCulture);
            }
        }
        
        internal static string vSalesCover {
            get {
                return ResourceManager.GetString("vSalesCover", resourceCulture);
            }
        }
        
        internal static string vSection {
            get {
                return ResourceManager.GetString("vSection", resourceCulture);
            }
        }
        
        internal static string vTotalCapitalAndReserves {
            get {
                return ResourceManager.GetString("vTotalCapitalAndReserves", resourceCulture);
            }
        }
        
        internal static string vTotalCreditorsDueAfterOneYear {
            get {
                return ResourceManager.GetString("vTotalCreditorsDueAfterOneYear", resourceCulture);
            }
        }
        
        internal static string vTotalCreditorsDueWithinOneYear {
            get {
                return ResourceManager.GetString("vTotalCreditorsDueWithinOneYear", resourceCulture);
            }
        }
        
        internal static string vTotalCurrentAssets {
            get {
                return ResourceManager.GetString("vTotalCurrentAssets", resourceCulture);
            }
        }
        
        internal static string vTotalCurrentAssetslessStocks {
            get {
                return ResourceManager.GetString("vTotalCurrentAssetslessStocks", resourceCulture);
            }
        }
        
        internal static string vTotalFixedAssets {
            get {
                return ResourceManager.GetString("vTotalFixedAssets", resourceCulture);
            }
        }
        
        internal static string vTotalNetAssets {
            get {
                return ResourceManager.GetString("vTotalNetAssets", resourceCulture);
            }
        }
        
        internal static string vTotalNetAssets1 {
            get {
                return ResourceManager.GetString("vTotalNetAssets1", resourceCulture);
            }
        }
        
        internal static string vTotalNetAssets2 {
            get {
                return ResourceManager.GetString("vTotalNetAssets2", resourceCulture);
            }
        }
        
        internal static string vUser {
            get {
                return ResourceManager.GetString("vUser", resourceCulture);
            }
        }
        
        internal static string vUserGroup {
            get {
                return ResourceManager.GetString("vUserGroup", resourceCulture);
            }
        }
        
        internal static string vValueList {
            get {
                return ResourceManager.GetString("vValueList", resourceCulture);
            }
        }
    }
}
