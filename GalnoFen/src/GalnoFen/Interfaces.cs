using System.Drawing;

namespace GalnoFen
{
    /// <summary>
    /// An interface that a class presents to allow it to be used as a source for drawing boxes around things
    /// </summary>
    public interface IReferenceFrame
    {
        /// <summary>
        /// Used as the area to draw a box around.
        /// </summary>
        System.Drawing.Rectangle ReferenceFrame { get; set; }
    }

    /// <summary>
    /// An interface for classes that have a size with respect to the whole screen - used for scaling fonts
    /// </summary>
    public interface IFrameSource
    {
        /// <summary>
        /// Scale factors relative to the whole screen, used to size fonts.
        /// </summary>
        float StretchX { get; }
        float StretchY { get; }

        /// <summary>
        /// Pixel offsets of the cropped area.
        /// </summary>
        int CropX { get; }
        int CropY { get; }


        /// <summary>
        /// Fonts already scaled for this frame's size.
        /// </summary>
        System.Drawing.Font FontUnit { get; }
        System.Drawing.Font FontLaserNames { get; }
        System.Drawing.Font FontLaserDescriptions { get; }
        System.Drawing.Font FontBeamButtonNames { get; }
    }

    /// <summary>
    /// An interface for classes that have a shear
    /// </summary>
    public interface IShearSource
    {
        float Shear { get; }
    }

    /// <summary>
    /// An interface for classes that want to read and write laser states
    /// </summary>
    public interface ILaserTarget
    {
        /// <summary>
        /// bEnter is true when the mouse enters the beam and false when it leaves.
        /// </summary>
        void SetMouseBlockedBeam(int nUnit, int nBeam, bool bEnter);
    }

    /// <summary>
    /// An interface for class that want to react to sliders
    /// </summary>
    public interface ISliderTarget
    {
        /// <summary>
        /// OnSliderChanged gets only the slider, while OnMoveSlider also gets the new value.
        /// </summary>
        void OnSliderChanged(HBSlider slider);
        void OnMoveSlider(HBSlider slider, float fValue);
    }

    /// <summary>
    /// An interface for classes that want to use HBPaletteButtons
    /// </summary>
    interface IPaletteTarget
    {
        /// <summary>
        /// sender is the palette button, and nIndex picks the entry to float.
        /// </summary>
        void StartFloater(object sender, int nIndex);
        void ReleaseFloater(object sender);
    }
}
