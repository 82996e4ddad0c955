/*
 * Enums for matrix display wiring. VideoOut counts from 0 to 17, SideConnect from 0 to 3.
 */
namespace com.lanmeno.telvonia.ConfigModels.Matrix
{
    public enum DisplayConnection
    {
        /// <summary>
        /// Explicit values 253 to 255 at the top of the byte range.
        /// </summary>
        LeftDisplay = 253,

        RightDisplay = 254,

        NotConnected = 255
    }

    public enum VideoOut
    {
        Single,

        LeftPrimary,

        LeftSecondary,

        LeftThird,

        LeftFourth,

        RightPrimary,

        RightSecondary,

        RightThird,

        RightFourth,

        UpPrimary,

        UpSecondary,

        UpThird,

        UpFourth,

        DownPrimary,

        DownSecondary,

        DownThird,

        DownFourth,

        /// <summary>
        /// Value 17, after Single at 0 and the sixteen direction values 1 to 16.
        /// </summary>
        FromChannel
    }

    public enum SideConnect
    {
        BothSides,

        LeftSide,

        RightSide,

        DualHead
    }
}
