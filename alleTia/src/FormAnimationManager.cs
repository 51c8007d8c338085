/*
 * Declares direction and style options for form animation as two plain enums, each beginning with
 * None.
 */
using System.Windows.Forms;

namespace alleTia
{
    public enum FormAnimationDirection
    {
        None, Center,
        LeftToRight, RightToLeft, TopToBottom, BottomToTop,
        LeftTopToRightBottom, LeftBottomToRightTop, RightTopToLeftBottom, RightBottomToTopLeft
    }

    public enum FormAnimationStyle
    {
        None, Roll, Slide, Blend
    }
}
