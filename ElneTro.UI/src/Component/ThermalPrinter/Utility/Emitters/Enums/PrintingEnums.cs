namespace ElneTro.UI.Component.ThermalPrinter.Utility.Emitters.Enums
{
    #region using

    using System;

    #endregion

    /// <summary>
    /// BarLabelPrintPosition
    /// </summary>
    public enum BarLabelPrintPosition : int
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// Above
        /// </summary>
        Above = 1,

        /// <summary>
        /// Below
        /// </summary>
        Below = 2,

        /// <summary>
        /// Both
        /// </summary>
        Both = 3,
    }

    /// <summary>
    /// PrintStyle
    /// </summary>
    [Flags]
    public enum PrintStyle : int
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// FontB
        /// </summary>
        FontB = 1,

        /// <summary>
        /// Bold
        /// </summary>
        Bold = 8,

        /// <summary>
        /// DoubleHeight
        /// </summary>
        DoubleHeight = 16,

        /// <summary>
        /// DoubleWidth
        /// </summary>
        DoubleWidth = 32,

        /// <summary>
        /// Underline
        /// </summary>
        Underline = 128,
    }

    /// <summary>
    /// BarWidth
    /// </summary>
    public enum BarWidth : int
    {
        /// <summary>
        /// Thinnest
        /// </summary>
        Thinnest = 2,

        /// <summary>
        /// Thin
        /// </summary>
        Thin = 3,

        /// <summary>
        /// Default
        /// </summary>
        Default = 4,

        /// <summary>
        /// Thick
        /// </summary>
        Thick = 5,

        /// <summary>
        /// Thickest
        /// </summary>
        Thickest = 6,
    }

    /// <summary>
    /// Align
    /// </summary>
    public enum Align : int
    {
        /// <summary>
        /// Left
        /// </summary>
        Left = 0,

        /// <summary>
        /// Center
        /// </summary>
        Center = 1,

        /// <summary>
        /// Right
        /// </summary>
        Right = 2,
    }

    /// <summary>
    /// BarcodeType
    /// </summary>
    public enum BarcodeType : int
    {
        /// <summary>
        /// UPC_A
        /// </summary>
        UPC_A = 65,

        /// <summary>
        /// UPC_E
        /// </summary>
        UPC_E = 66,

        /// <summary>
        /// JAN13_EAN13
        /// </summary>
        JAN13_EAN13 = 67,

        /// <summary>
        /// JAN8_EAN8
        /// </summary>
        JAN8_EAN8 = 68,

        /// <summary>
        /// CODE39
        /// </summary>
        CODE39 = 69,

        /// <summary>
        /// ITF
        /// </summary>
        ITF = 70,

        /// <summary>
        /// CODABAR_NW_7
        /// </summary>
        CODABAR_NW_7 = 71,

        /// <summary>
        /// CODE93
        /// </summary>
        CODE93 = 72,

        /// <summary>
        /// CODE128
        /// </summary>
        CODE128 = 73,

        /// <summary>
        /// GS1_128
        /// </summary>
        GS1_128 = 74,

        /// <summary>
        /// GS1_DATABAR_OMNIDIRECTIONAL
        /// </summary>
        GS1_DATABAR_OMNIDIRECTIONAL = 75,

        /// <summary>
        /// GS1_DATABAR_TRUNCATED
        /// </summary>
        GS1_DATABAR_TRUNCATED = 76,

        /// <summary>
        /// GS1_DATABAR_LIMITED
        /// </summary>
        GS1_DATABAR_LIMITED = 77,

        /// <summary>
        /// GS1_DATABAR_EXPANDED
        /// </summary>
        GS1_DATABAR_EXPANDED = 78,
    }

    /// <summary>
    /// TwoDimensionCodeType
    /// </summary>
    public enum TwoDimensionCodeType : int
    {
        /// <summary>
        /// PDF417
        /// </summary>
        PDF417 = 0,

        /// <summary>
        /// QRCODE_MODEL1
        /// </summary>
        QRCODE_MODEL1 = 49,

        /// <summary>
        /// QRCODE_MODEL2
        /// </summary>
        QRCODE_MODEL2 = 50,

        /// <summary>
        /// QRCODE_MICRO
        /// </summary>
        QRCODE_MICRO = 51,
    }

    /// <summary>
    /// Size2DCode
    /// </summary>
    public enum Size2DCode : int
    {
        /// <summary>
        /// TINY
        /// </summary>
        TINY = 2,

        /// <summary>
        /// SMALL
        /// </summary>
        SMALL = 3,

        /// <summary>
        /// NORMAL
        /// </summary>
        NORMAL = 4,

        /// <summary>
        /// LARGE
        /// </summary>
        LARGE = 5,

        /// <summary>
        /// EXTRA
        /// </summary>
        EXTRA = 6,
    }

    /// <summary>
    /// CorrectionLevel2DCode
    /// </summary>
    public enum CorrectionLevel2DCode : int
    {
        /// <summary>
        /// PERCENT_7
        /// </summary>
        PERCENT_7 = 48,

        /// <summary>
        /// PERCENT_15
        /// </summary>
        PERCENT_15 = 49,

        /// <summary>
        /// PERCENT_25
        /// </summary>
        PERCENT_25 = 50,

        /// <summary>
        /// PERCENT_30
        /// </summary>
        PERCENT_30 = 51,
    }

    /// <summary>
    /// BarcodeCode
    /// </summary>
    public enum BarcodeCode : int
    {
        /// <summary>
        /// CODE_A
        /// </summary>
        CODE_A = 65,

        /// <summary>
        /// CODE_B
        /// </summary>
        CODE_B = 66,

        /// <summary>
        /// CODE_C
        /// </summary>
        CODE_C = 67,
    }
}
