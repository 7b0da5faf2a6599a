/*
 * Produces display labels for enum values and strings by looking them up in the database by
 * locale, and generates an English label when none is stored. GetLocalizedLabel falls back to
 * GetEnglishLabel on a miss. GetEnglishLabel builds the label from fixed per-member text or from
 * the value's name, then saves it through DalriliaDb.SetLocalizedLabel so later lookups find the
 * stored text. When the database is not valid, both methods return the raw ToString without
 * touching it.
 */
using System;
using System.Text.RegularExpressions;
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    public static class Localization
    {
        public static string GetLocalizedLabel(object e, string local = null)
        {
            if (!DalriliaDb.IsValid)
                return e.ToString();

            // A null locale means English, so a miss here leads GetEnglishLabel to query the same
            // key a second time.
            if (local == null)
                local = AppInfo.EnglishLocal;

            string labelValue = DalriliaDb.GetLocalizedLabel(e, local);

            // A miss returns the English label rather than null and stores it as the English
            // entry; nothing is stored for the requested locale.
            if (labelValue == null)
                return GetEnglishLabel(e);

            return labelValue;
        }

        /// <summary>
        /// this will get the english label and put into the database if it dosent exist
        /// it will also strip the underscore separators found in some enums
        /// </summary>
        /// <param name="e">The data query (like Report/Node type)</param>
        public static string GetEnglishLabel(object e)
        {
            if (!DalriliaDb.IsValid)
                return e.ToString();

            string labelValue = DalriliaDb.GetLocalizedLabel(e, AppInfo.EnglishLocal);

            if (labelValue == null)
            {
                // Strings skip word splitting and only get the underscore treatment from
                // CleanText.
                if (e is string)
                {
                    labelValue = CleanText(e.ToString());
                }
                else if (e is NodeType)
                {
                    switch ((NodeType) e)
                    {
                        // This case and RhsSpecialControllables reuse another member's label
                        // through recursion, which may also generate and store that member's
                        // entry.
                        case NodeType.RhsSpecialRateCommunity:
                            labelValue = GetEnglishLabel(NodeType.RhsSpecialRate);
                            break;
                        case NodeType.EmployeesFromInventoryUsage:
                        case NodeType.EmployeesFromMaterialsManufactured:
                            labelValue = "Employees";
                            break;
                        case NodeType.CalcBasicsStandard:
                            labelValue = "Standard";
                            break;
                        case NodeType.RhsSpecialAllComponents:
                            labelValue = "Total Components";
                            break;
                        case NodeType.RhsSpecialControllables:
                            labelValue = GetEnglishLabel(NodeType.RhsControllablesPercentage);
                            break;
                        // Operator and bracket members map to single characters.
                        case NodeType.Plus:
                            labelValue = "+";
                            break;
                        case NodeType.Minus:
                            labelValue = "-";
                            break;
                        case NodeType.Multiplication:
                            labelValue = "x";
                            break;
                        case NodeType.Divide:
                            labelValue = "÷";
                            break;
                        case NodeType.Open:
                            labelValue = "(";
                            break;
                        case NodeType.Close:
                            labelValue = ")";
                            break;
                        case NodeType.LhsEmployeesEntry:
                            labelValue = "Employee Entry";
                            break;
                        case NodeType.LhsAdjustmentAsPercentage:
                        case NodeType.LhsCustomInflation:
                        case NodeType.LhsPercentageModifier:
                            labelValue = "Percent";
                            break;
                        case NodeType.LhsAssets:
                            labelValue = "Asset (Liability)";
                            break;
                        case NodeType.LhsReceipts:
                            labelValue = "Receipts (Payments)";
                            break;
                        case NodeType.Excel:
                            labelValue = "Excel";
                            break;
                        case NodeType.Dalrilia:
                            labelValue = "Forecast";
                            break;
                        case NodeType.NumberOfPeriods:
                            labelValue = "# Periods";
                            break;
                        case NodeType.BsCombinedVariance:
                            labelValue = "Balance Sheet (Variance)";
                            break;
                        case NodeType.CfCombinedVariance:
                            labelValue = "Cash Flow (Variance)";
                            break;
                        case NodeType.FfCombinedVariance:
                            labelValue = "Funds Flow (Variance)";
                            break;
                        case NodeType.PlCombinedVariance:
                            labelValue = "Profit And Loss (Variance)";
                            break;
                        case NodeType.PlDpCombinedVariance:
                            labelValue = "Profit And Loss By Department (Variance)";
                            break;
                        case NodeType.ODLimit:
                            labelValue = "OD limit";
                            break;

                        default:
                            // Puts a space before every capital and trims the leading one, so each
                            // capital in an acronym is split; "ODLimit" would become "O D Limit",
                            // which is why it has its own case above, and the replacements below
                            // rejoin split forms like "P A Y E".
                            labelValue = CleanText(Regex.Replace(e.ToString(), "([A-Z])", " $1").Trim());
                            // At most one of these suffixes is removed, checked in this order;
                            // Replace removes every occurrence of the word, not just the trailing
                            // one.
                            if (labelValue.EndsWith(" Record"))
                                labelValue = labelValue.Replace(" Record", "");
                            else if (labelValue.EndsWith(" Section"))
                                labelValue = labelValue.Replace(" Section", "");
                            else if (labelValue.EndsWith(" Grouped"))
                                labelValue = labelValue.Replace(" Grouped", "");
                            else if (labelValue.EndsWith(" Data"))
                                labelValue = labelValue.Replace(" Data", "");
                            else if (labelValue.EndsWith(" Option"))
                                labelValue = labelValue.Replace(" Option", "");
                            else if (labelValue.EndsWith(" Entry"))
                                labelValue = labelValue.Replace(" Entry", "");
                            else if (labelValue.EndsWith(" Derivation"))
                                labelValue = labelValue.Replace(" Derivation", "");
                            else if (labelValue.EndsWith(" Adjustable"))
                                labelValue = labelValue.Replace(" Adjustable", "");

                            // Runs after the chain above, so " View" can still be removed after
                            // another suffix was stripped.
                            if (labelValue.EndsWith(" View"))
                                labelValue = labelValue.Replace(" View", "");

                            if (labelValue.EndsWith(" In Out"))
                                labelValue = labelValue.Replace(" In Out", " In (Out)");
                            if (labelValue.EndsWith(" Receipts Payments"))
                                labelValue = labelValue.Replace(" Receipts Payments", " Receipts (Payments)");

                            // Prefix removal also uses Replace, so the same words appearing later
                            // in the label are removed or rewritten as well.
                            if (labelValue.StartsWith("Parameter Defaults "))
                                labelValue = labelValue.Replace("Parameter Defaults ", "");
                            else if (labelValue.StartsWith("Memo "))
                                labelValue = labelValue.Replace("Memo ", "");
                            else if (labelValue.StartsWith("As Percentage "))
                                labelValue = labelValue.Replace("As Percentage ", "As % ");

                            // This group runs after the previous prefix chain, so a label can lose
                            // one prefix from each group.
                            if (labelValue.StartsWith("Provisioning Tax "))
                                labelValue = labelValue.Replace("Provisioning Tax ", "");
                            else if (labelValue.StartsWith("Total Retained Earnings "))
                                labelValue = labelValue.Replace("Total Retained Earnings ", "");
                            else if (labelValue.StartsWith("Total "))
                                labelValue = labelValue.Replace("Total ", "");

                            // Example: a member named TotalSalesTaxRecord becomes "Total Sales Tax
                            // Record", then "Total Sales Tax", then "Sales Tax", and here "VAT";
                            // small joining words are lowercased only between spaces, so a leading
                            // or trailing one keeps its capital.
                            labelValue = labelValue
                                .Replace("Sales Tax", "VAT")
                                .Replace("P A Y E", "PAYE")
                                .Replace("Pn L", "P&L")
                                .Replace(" One ", " 1 ")
                                .Replace(" Of ", " of ")
                                .Replace(" From ", " from ")
                                .Replace(" For ", " for ")
                                .Replace(" To ", " to ")
                                .Replace("G S T", "VAT");

                            break;
                    }
                }
                else if (e is SoftwareIntegrationType)
                {
                    // Compares the member name as text; every other member of this enum keeps its
                    // raw name with no word splitting.
                    if (e.ToString() == "MyobAdvanced")
                    {
                        labelValue = "Acumatica MYOB Adv";
                    }
                    else
                    {
                        labelValue = e.ToString();
                    }
                }
                else
                {
                    // Other object types get word splitting and the underscore rule but none of
                    // the suffix or prefix rules.
                    labelValue = CleanText(Regex.Replace(e.ToString(), "([A-Z])", " $1").Trim());
                }

                // Saved for every branch, plain strings included, so the generated text is not
                // rebuilt on the next call.
                DalriliaDb.SetLocalizedLabel(e, AppInfo.EnglishLocal, labelValue);
            }

            return labelValue;
        }

        private static string CleanText(string text)
        {
            // Only the first underscore becomes " (" and a closing bracket is appended:
            // "Rate_Annual" gives "Rate (Annual)", and "A_B_C" gives "A (B_C)".
            if (text.Contains("_"))
            {
                Regex regex = new Regex(Regex.Escape("_"));
                text = regex.Replace(text, " (", 1) + ")";
            }
            return text;
        }
    }
}
