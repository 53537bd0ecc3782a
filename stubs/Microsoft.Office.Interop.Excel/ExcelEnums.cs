// Stand-in for the Excel interop library (Microsoft.Office.Interop.Excel): the enums its callers name.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// The enums here that give no explicit values number their members 0, 1, 2 in order, unlike
    /// the Excel interop library, whose values follow Excel's (xlSheetVisible -1, xlSheetHidden 0,
    /// xlSheetVeryHidden 2), so only the names match.
    /// </summary>
    public enum XlFileFormat { xlExcel12 }
    public enum XlWindowState { xlNormal, xlMaximized, xlMinimized }
    public enum XlSheetVisibility { xlSheetVisible, xlSheetHidden, xlSheetVeryHidden }
    public enum XlLookAt { xlPart, xlWhole }
    public enum XlSearchOrder { xlByRows, xlByColumns }
    public enum XlSearchDirection { xlNext, xlPrevious }
    public enum XlReferenceStyle { xlA1, xlR1C1 }
    public enum XlDeleteShiftDirection { xlShiftUp, xlShiftToLeft }
    public enum XlInsertShiftDirection { xlShiftDown, xlShiftToRight }
    public enum XlInsertFormatOrigin { xlFormatFromLeftOrAbove, xlFormatFromRightOrBelow }
    public enum XlSortOn { xlSortOnValues }
    public enum XlSortOrder { xlAscending, xlDescending }
    public enum XlSortDataOption { xlSortNormal }
    public enum XlYesNoGuess { xlGuess, xlYes, xlNo }
    public enum XlSortOrientation { xlSortColumns, xlSortRows }
    public enum XlSortMethod { xlPinYin, xlStroke }
    public enum XlAutoFilterOperator { xlFilterValues }
    public enum XlDVType { xlValidateList }
    public enum XlDVAlertStyle { xlValidAlertStop }
    public enum XlFormatConditionOperator { xlBetween }
    public enum XlHAlign { xlHAlignGeneral, xlHAlignLeft, xlHAlignCenter, xlHAlignRight, xlHAlignJustify }
    public enum XlBordersIndex { xlEdgeLeft, xlEdgeTop, xlEdgeBottom, xlEdgeRight }
    public enum XlLineStyle { xlLineStyleNone, xlContinuous }
    public enum XlThemeColor { xlThemeColorDark1, xlThemeColorDark2, xlThemeColorLight1, xlThemeColorLight2 }
    public enum XlPivotTableSourceType { xlDatabase, xlExternal }
    public enum XlPivotTableVersionList { xlPivotTableVersion12 }
    public enum XlCmdType { xlCmdSql }
    public enum XlCalculation { xlCalculationAutomatic, xlCalculationManual }
    public enum XlFixedFormatType { xlTypePDF }
    public enum XlFixedFormatQuality { xlQualityStandard }

    /// <summary>Named colours as OLE colour values (red + green * 256 + blue * 65536).</summary>
    public enum XlRgbColor
    {
        rgbLightGreen = 144 + 238 * 256 + 144 * 65536,
        rgbLightPink = 255 + 182 * 256 + 193 * 65536
    }
}
