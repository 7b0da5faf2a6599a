/*
 * GL account row on IDbEntity. Its code, name, parent code, level and postable values are all
 * strings, and a NodeType names the forecast section.
 */
using System;
using Dalrilia.Common;

namespace Dalrilia.DataAccessLayer
{
    public interface IDbTable_GLAccountSectionMapping : IDbEntity
    {
        Int32? IntegrationMappingId { get; }
        String GLAccountCode { get; }
        String GLAccountName { get; }
        String ParentCode { get; }
        String Level { get; }
        String Postable { get; }
        NodeType ForecastSectionType { get; }
        String GLAccountID { get; }
    }
}
