/*
 * Stand-in for the XamlAnimatedGif package (not served here): AnimationBehavior.SetSourceUri, the
 * one member the kiosk window calls. It plays the GIF's frames as the WpfAnimatedGif stand-in does.
 */
using System;
using System.Windows.Controls;

namespace XamlAnimatedGif
{
    public static class AnimationBehavior
    {
        public static void SetSourceUri(Image image, Uri value)
        {
            WpfAnimatedGif.ImageBehavior.Animate(image, value);
        }
    }
}
