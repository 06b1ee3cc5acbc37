using System;
using Xamarin.Forms;

namespace BELVOVEX.Controls.Control
{
    /// <summary>
    /// Pinch scales and moves Content, pan moves this container's anchor, and double tap scales the
    /// container itself.
    /// </summary>
    public class PinchToZoomContainer : ContentView
    {
        const double MIN_SCALE = 1;
        const double MAX_SCALE = 4;
        const double OVERSHOOT = 0.15;

        /// <summary>
        /// currentScale builds up across pinches, while startScale is Content.Scale captured when
        /// each pinch starts.
        /// </summary>
        double currentScale = 1;
        double startScale = 1;
        /// <summary>
        /// The content translation that a pinch end leaves, which the next pinch starts from.
        /// </summary>
        double xOffset = 0;
        double yOffset = 0;
        /// <summary>
        /// The offsets to the anchor that a pan start sets.
        /// </summary>
        double anchorXOffset = 0;
        double anchorYOffset = 0;

        public PinchToZoomContainer()
        {
            var pinchGesture = new PinchGestureRecognizer();
            pinchGesture.PinchUpdated += OnPinchUpdated;
            GestureRecognizers.Add(pinchGesture);

            var panGesture = new PanGestureRecognizer();
            panGesture.PanUpdated += OnPanUpdated;
            GestureRecognizers.Add(panGesture);

            var tapGesture = new TapGestureRecognizer { NumberOfTapsRequired = 2 };
            tapGesture.Tapped += OnTapped;
            GestureRecognizers.Add(tapGesture);

            Scale = 1;
            TranslationX = TranslationY = 0;
            AnchorX = AnchorY = 0;
        }

        protected override Xamarin.Forms.SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            // Every measure pass resets the container's own zoom, translation and anchor, so a
            // re-layout undoes a double-tap zoom.
            Scale = 1;
            TranslationX = TranslationY = 0;
            AnchorX = AnchorY = 0;
            return base.OnMeasure(widthConstraint, heightConstraint);
        }

        void OnTapped(object sender, EventArgs e)
        {
            // Only the container's Scale counts here; a pinch zoom on Content alone does not make
            // this branch zoom out.
            if (Scale > MIN_SCALE)
            {
                // If scaled in, tapping zooms back out
                this.ScaleTo(MIN_SCALE);
                this.TranslateTo(0, 0);
            }
            else
            {
                // If zoomed out, tapping zooms in
                AnchorX = AnchorY = 0.5;
                // Jumps straight to MAX_SCALE (4x), centred on the container.
                this.ScaleTo(MAX_SCALE);
            }
        }

        void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                case GestureStatus.Started:
                    // Store the X and Y offsets from the top left corner of the container to the anchor point
                    anchorXOffset = (1 - AnchorX) * Width;
                    anchorYOffset = (1 - AnchorY) * Height;
                    break;
                case GestureStatus.Running:

                    // Adjust the anchor point based on the amount panned and the size of the container
                    AnchorX = Clamp(1 - (anchorXOffset + e.TotalX) / Width, 0, 1);
                    AnchorY = Clamp(1 - (anchorYOffset + e.TotalY) / Height, 0, 1);

                    break;
            }
        }

        /// <summary>
        /// Returns the nearer bound when value lies outside the range; expects minimum &lt;=
        /// maximum.
        /// </summary>
        T Clamp<T>(T value, T minimum, T maximum) where T : IComparable
        {
            if (value.CompareTo(minimum) < 0)
            {
                return minimum;
            }
            else if (value.CompareTo(maximum) > 0)
            {
                return maximum;
            }
            else
            {
                return value;
            }
        }

        void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            if (e.Status == GestureStatus.Started)
            {
                // Store the current scale factor of the content
                startScale = Content.Scale;

                // Reset the content's anchor point to its top left corner
                Content.AnchorX = 0;
                Content.AnchorY = 0;
            }
            if (e.Status == GestureStatus.Running)
            {
                // Calculate the scale factor to be applied
                currentScale += (e.Scale - 1) * startScale;

                // Prevent inverting
                currentScale = Math.Max(MIN_SCALE, currentScale);

                // Determine the difference between the center of the content and of the pinch gesture
                var relativeContentX = (Content.X + xOffset) / Width;
                // Converts the pinch origin's offset into content-relative units at the starting
                // scale.
                var widthRatio = Width / (Content.Width * startScale);
                var originX = (e.ScaleOrigin.X - relativeContentX) * widthRatio;

                var relativeContentY = (Content.Y + yOffset) / Height;
                var heightRatio = Height / (Content.Height * startScale);
                var originY = (e.ScaleOrigin.Y - relativeContentY) * heightRatio;

                // Translate the content based on the change in scale factor
                var translationX = xOffset - originX * Content.Width * (currentScale - startScale);
                var translationY = yOffset - originY * Content.Height * (currentScale - startScale);

                // Set limits on translation
                Content.TranslationX = translationX.Clamp(-Content.Width * (currentScale - 1), 0);
                Content.TranslationY = translationY.Clamp(-Content.Height * (currentScale - 1), 0);

                // Execute scale changes
                Content.Scale = currentScale;
            }
            if (e.Status == GestureStatus.Completed)
            {
                // Store the translation delta's of the content so that a later scroll can pick up from where this pinch left the content
                xOffset = Content.TranslationX;
                yOffset = Content.TranslationY;
            }
        }
    }

    public static class DoubleExtensions
    {
        /// <summary>
        /// Keeps self within min and max; if min &gt; max the result is max.
        /// </summary>
        public static double Clamp(this double self, double min, double max)
        {
            return Math.Min(max, Math.Max(self, min));
        }
    }
}
