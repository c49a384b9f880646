/*
 * Slider callbacks: one passes the changed knob, the other passes the knob, an integer value and
 * an update Rectangle.
 */
using System.Drawing;

namespace ElleTix
{
    public interface ISliderTarget
    {
        void OnSliderChanged(SliderKnob slider);

        void OnMoveSlider(SliderKnob slider, int nValue, Rectangle rUpdate);
    }
}
