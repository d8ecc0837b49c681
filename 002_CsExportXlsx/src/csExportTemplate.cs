/*
 * Wraps a ClosedXML.Report XLTemplate opened from a template workbook file and feeds it data
 * before generation. Tables from XML text or files and from tab-delimited files become template
 * variables, as do arbitrary objects and entries of a shared dictionary named "global". Generate
 * then fills the template, and one of the SaveAs or SaveTo methods writes the workbook out.
 * Dispose releases the template.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ClosedXML.Excel;
using ClosedXML.Report;
using System.IO;
using VfpLibrary.Extensions.Strings;


namespace CsExportXlsx
{
    public class csExportTemplate : IDisposable
    {
        private XLTemplate xlTemplate;
        public XLTemplate AsXLTemplate() { return xlTemplate; }
        public IXLWorkbook Workbook
        {
            get { return ((IXLTemplate)xlTemplate).Workbook; }
        }



        /// <summary>
        /// Registered as the template variable "global" in the constructor. AddGlobalVariable adds
        /// entries to it, and a repeated key throws ArgumentException.
        /// </summary>
        private Dictionary<string, object> dict = new Dictionary<string, object>();
        public csExportTemplate(string templateName)
        {
            xlTemplate = new XLTemplate(templateName);
            xlTemplate.AddVariable("global", dict);
        }

        public void AddVariableAlias(string alias, object value)
        {
            xlTemplate.AddVariable(alias, value);
        }

        /// <summary>
        /// Each table of the parsed DataSet is registered under its own TableName, which ReadXml
        /// takes from the XML element names.
        /// </summary>
        public void AddXmlStringAsVariable(string xml)
        {
            var ds = DataTableExt.XmlStringToDataSet(xml);
            foreach (DataTable dt in ds.Tables)
            {
                xlTemplate.AddVariable(dt.TableName, dt);
            }
        }

        /// <summary>
        /// Reads the file in the given encoding and registers each table of the resulting DataSet
        /// under its TableName.
        /// </summary>
        public void AddXmlFileAsVariable(string alias, string filename, string encoding = "UTF8")
        {
            var ds = DataTableExt.XmlFileToDataSet(filename, encoding);
            foreach (DataTable dt in ds.Tables)
            {
                xlTemplate.AddVariable(dt.TableName, dt);
            }
        }

        /// <summary>
        /// Reads the file as code page 1250 into a table named "_" + alias and registers it under
        /// alias. csvShema types the columns as in TabDelimitedToDataTable.
        /// </summary>
        public void AddTabDelimitedFileAsVariable(string alias, string filename, string csvShema = "")
        {
            var dt = DataTableExt.TabDelimitedToDataTable(filename, csvShema, "_" + alias);
            xlTemplate.AddVariable(alias, dt);
        }

        /// <summary>
        /// Same as the previous method, except that the file is read as UTF-8.
        /// </summary>
        public void AddUtf8TabDelimitedFileAsVariable(string alias, string filename, string csvShema = "")
        {
            var dt = DataTableExt.TabDelimitedToDataTable(filename, csvShema, "_" + alias, true);
            xlTemplate.AddVariable(alias, dt);
        }

        public void AddVariable(object value)
        {
            xlTemplate.AddVariable(value);
        }


        /// <summary>
        /// Run after all variables are registered; the Save methods then write the workbook as it
        /// stands.
        /// </summary>
        public XLGenerateResult Generate()
        {
            return xlTemplate.Generate();
        }

        public void SaveAs(string file)
        {
            xlTemplate.SaveAs(file);
        }

        public void SaveAsWithOptions(string file, ClosedXML.Excel.SaveOptions options)
        {
            ((IXLTemplate)xlTemplate).SaveAs(file, options);
        }
        public void SaveAsWithValidation(string file, bool validate, bool evaluateFormulae = false)
        {
            ((IXLTemplate)xlTemplate).SaveAs(file, validate, evaluateFormulae);
        }

        public void SaveToStream(Stream stream)
        {
            ((IXLTemplate)xlTemplate).SaveAs(stream);
        }

        public void SaveToStreamWithOptions(Stream stream, SaveOptions options)
        {
            ((IXLTemplate)xlTemplate).SaveAs(stream, options);
        }

        public void SaveToStreamWithValidation(Stream stream, bool validate, bool evaluateFormulae = false)
        {
            ((IXLTemplate)xlTemplate).SaveAs(stream, validate, evaluateFormulae);
        }

        public void Dispose()
        {
            ((IDisposable)xlTemplate).Dispose();
        }

        public void AddGlobalVariable(string key, object value)
        {
            dict.Add(key, value);
        }

    }
}
