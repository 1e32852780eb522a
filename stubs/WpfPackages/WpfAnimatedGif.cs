/*
 * Stand-in for the WpfAnimatedGif package (not served here): ImageBehavior.SetAnimatedSource, the
 * one member the kiosk window calls. It shows the GIF's frames in turn, each for the delay the
 * file gives it, forever, through a key-frame animation of the Image's Source.
 */
using System;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace WpfAnimatedGif
{
    public static class ImageBehavior
    {
        /// <summary>
        /// Animates a GIF given as a BitmapImage read from a file; any other source is shown as it is.
        /// </summary>
        public static void SetAnimatedSource(Image image, ImageSource value)
        {
            if (value is BitmapImage bitmap && bitmap.UriSource != null)
            {
                Animate(image, bitmap.UriSource);
            }
            else
            {
                image.Source = value;
            }
        }

        /// <summary>
        /// Decodes the frames and plays them; a GIF of one frame is just shown.
        /// </summary>
        internal static void Animate(Image image, Uri uri)
        {
            var decoder = new GifBitmapDecoder(uri, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
            image.BeginAnimation(Image.SourceProperty, null);
            image.Source = decoder.Frames[0];
            if (decoder.Frames.Count < 2)
            {
                return;
            }

            var animation = new ObjectAnimationUsingKeyFrames { RepeatBehavior = RepeatBehavior.Forever };
            var time = TimeSpan.Zero;
            foreach (BitmapFrame frame in decoder.Frames)
            {
                animation.KeyFrames.Add(new DiscreteObjectKeyFrame(frame, KeyTime.FromTimeSpan(time)));
                time += Delay(frame);
            }
            animation.Duration = time;
            image.BeginAnimation(Image.SourceProperty, animation);
        }

        /// <summary>
        /// The frame's delay is kept in hundredths of a second; browsers show a delay under 2 as 10.
        /// </summary>
        private static TimeSpan Delay(BitmapFrame frame)
        {
            var metadata = frame.Metadata as BitmapMetadata;
            var delay = metadata != null && metadata.ContainsQuery("/grctlext/Delay") ? Convert.ToInt32(metadata.GetQuery("/grctlext/Delay")) : 0;
            return TimeSpan.FromMilliseconds((delay < 2 ? 10 : delay) * 10);
        }
    }
}
