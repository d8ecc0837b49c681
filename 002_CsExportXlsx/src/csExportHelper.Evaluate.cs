/*
 * Evaluates Excel formula text against the whole workbook and returns the result as one chosen
 * type. Each method calls workbook.Evaluate anew and converts the resulting value, so the
 * conversion throws when the result is of another type.
 */
using System.Data;
using ClosedXML.Excel;
using VfpSharp.VfpData;
using Newtonsoft.Json;

namespace CsExportXlsx;

using System;


public partial class csExportHelper
{
    /// <summary>
    /// Looks up a workbook-level defined name and wraps the range it refers to in a RangeProxy tied
    /// to this helper.
    /// </summary>
    public RangeProxy RangeByName(string rangeName) => this.NewRangeProxyByInstance(this.workbook.Range(rangeName));

    public String EvaluateAsString(string expression) => this.workbook.Evaluate(expression).GetText();

    public Double EvaluateAsNumber(string expression) => this.workbook.Evaluate(expression).GetNumber();

    public DateTime EvaluateDateTime(string expression) => this.workbook.Evaluate(expression).GetDateTime();

    public Boolean EvaluateBoolean(string expression) => this.workbook.Evaluate(expression).GetBoolean();

    public TimeSpan EvaluateTimeSpan(string expression) => this.workbook.Evaluate(expression).GetTimeSpan();
}
