/*
 * Read-only settings for importing from outside accounting sources, grouped by source in the
 * inline comments. Every member is a getter, so values are supplied only by whatever implements
 * the interface. Some members are marked as only stored.
 */
using System;
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_ForecastIntegrationSettings : IDbForecastNodeId
    {
        // Sage50 UK settings
        NodeType NodeType { get; }
        String ApplicationVersion { get; }
        String DataFileLocation { get; }
        string SelectedChartOfAccounts { get; }

        // MS SQL settings
        String DbConnectionString { get; }    // only stored
        DateTime FinancialYearStart { get; }  // only stored

        // DotNet settings
        String Username { get; }  // only stored
        String Password { get; }  // only stored

        //Xero settings
        Boolean IncludeTrackingCodes { get; }
        bool includeTrackingCategories2 { get; }
        /// <summary>
        /// IncludeAllAccounts is Boolean?, so unlike the flags around it an implementer can return
        /// null as a third state besides true and false.
        /// </summary>
        Boolean? IncludeAllAccounts { get; }
        string DataFieldMap { get; }
        string SelectedDimensions { get; }
        /// <summary>
        /// There are five dimension slots, numbered 1 to 5, and each has a segment string here plus
        /// a matching AsFolder flag below. Adding a sixth would mean adding members here and in
        /// every implementer.
        /// </summary>
        string Dimension1SelectedSegments { get; }
        string Dimension2SelectedSegments { get; }
        string Dimension3SelectedSegments { get; }
        string Dimension4SelectedSegments { get; }
        string Dimension5SelectedSegments { get; }
        bool Dimension1AsFolder { get; }
        bool Dimension2AsFolder { get; }
        bool Dimension3AsFolder { get; }
        bool Dimension4AsFolder { get; }
        bool Dimension5AsFolder { get; }
        /// <summary>
        /// The GL code segment strings are numbered 0 to 5, giving six slots, whereas the dimension
        /// members above start at 1.
        /// </summary>
        string GLCodeSegments0 { get; }
        string GLCodeSegments1 { get; }
        string GLCodeSegments2 { get; }
        string GLCodeSegments3 { get; }
        string GLCodeSegments4 { get; }
        string GLCodeSegments5 { get; }
        string SegmentFilter { get; }
        Boolean UseSubAccounts { get; }
        Boolean UseSegments { get; }
        Boolean UseSegmentSubAccounts { get; }

        // ODBC settings
        String DatabaseName { get; }    // only stored
        bool IsTrialBalanceReversed { get; }
        DateTime FinancialYear { get; }

    }
}
