/*
 * Holds string constants that name the stored values of an import rule. Every constant except
 * CmbSplit has a value equal to its own identifier, so the text stored for a key matches the name
 * used in code.
 */
namespace ImportFiles.Rul
{
    /// <summary>
    /// Names of the values stored for an import rule
    /// </summary>
    internal struct Keys
    {
        /// <summary>
        /// These are const fields, so the compiler copies their text into the calling code.
        /// Renaming an identifier does not change the stored text. Changing a string value does
        /// alter the stored key, and every caller must then be rebuilt.
        /// </summary>
        internal const string RSName = "RSName";
        internal const string RuleOpen = "RuleOpen";
        internal const string Folder = "Folder";
        internal const string TypeTIFF = "TypeTIFF";
        internal const string TypeJPEG = "TypeJPEG";
        internal const string TypePDF = "TypePDF";
        internal const string TypeDOC = "TypeDOC";
        internal const string TypeZIP = "TypeZIP";
        internal const string TypeTXT = "TypeTXT";
        internal const string TypePNG = "TypePNG";
        internal const string TypeRTF = "TypeRTF";
        internal const string TypeMSG = "TypeMSG";
        internal const string TypeGIF = "TypeGIF";
        internal const string TypeXLS = "TypeXLS";
        internal const string TypeHTML = "TypeHTML";
        internal const string TypeAll = "TypeAll";
        internal const string TypeCustom = "TypeCustom";
        internal const string TypeCustomValue = "TypeCustomValue";
        internal const string IgnoreSub = "IgnoreSub";
        internal const string DeleteSub = "DeleteSub";
        internal const string Multipage = "Multipage";
        internal const string SortDate = "SortDate";
        internal const string SortName = "SortName";
        internal const string Count01 = "Count01";
        internal const string Count10 = "Count10";
        internal const string Count25 = "Count25";
        internal const string Count50 = "Count50";
        internal const string Count100 = "Count100";
        internal const string CountAll = "CountAll";
        internal const string CountCustom = "CountCustom";
        internal const string MaxDocs = "MaxDocs";
        internal const string MetaData = "MetaData";
        internal const string ProblemFolder = "ProblemFolder";
        internal const string CopyFolder = "CopyFolder";
        /// <summary>
        /// Unlike every other member, this value is not its own name but the single character "|".
        /// </summary>
        internal const string CmbSplit = "|";
        internal const string RuleID = "RuleID";
        internal const string RuleClose = "RuleClose";
    }
}
