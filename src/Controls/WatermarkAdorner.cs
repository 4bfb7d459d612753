using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Data;

namespace Controls
{
    /// <summary>
    /// Draws a half-transparent watermark over a Control. The adorned element must be a Control, or
    /// the Control property's cast throws.
    /// </summary>
    public class WatermarkAdorner : Adorner
    {
        private readonly ContentPresenter contentPresenter;

        public WatermarkAdorner(UIElement adornedElement, object watermark)
            : base(adornedElement)
        {
            // Clicks and focus go through to the control underneath.
            IsHitTestVisible = false;

            //Set up the ContentPresenter - it displays the adorner
            contentPresenter = new ContentPresenter();
            contentPresenter.Content = watermark;
            contentPresenter.Opacity = 0.5;
            //Align Watermark in ItemsControl/TextBlock in ComboBox in the same locations
            //as ContentPresenter inside the control.
            Thickness mw = new Thickness(Control.Padding.Left,
                                         Control.Padding.Top + 1,
                                         Control.Padding.Right,
                                         Control.Padding.Bottom);
            // The same margin goes on the adorner and the presenter, so the text sits near where
            // the control draws its own content.
            Margin = contentPresenter.Margin = mw;
            // ComboBox is itself an ItemsControl, so it has to be left out here to keep its
            // watermark at the padding position instead of centred.
            if ((Control is System.Windows.Controls.ItemsControl) && !(Control is System.Windows.Controls.ComboBox))
            {
                contentPresenter.VerticalAlignment = VerticalAlignment.Center;
                contentPresenter.HorizontalAlignment = HorizontalAlignment.Center;
            }

            //Adorners aren't inserted into the visual tree like other UIElements.
            //They are logical children of AdornedElement. VisualTreeHelper.GetParent() 
            //for the AdornedElement returns AdornerLayer, not the Adorner.
            //We bind adorner visibility to AdornedElement visibility. 
            Binding bind = new Binding("IsVisible");
            bind.Source = adornedElement;
            bind.Converter = new BooleanToVisibilityConverter();
            // Hides the watermark whenever the control is not visible.
            SetBinding(VisibilityProperty, bind);
        }

        protected override int VisualChildrenCount
        {
            // The adorner has one child, so GetVisualChild returns it for any index.
            get { return 1; }
        }

        private Control Control
        {
            get
            {
                return (Control)AdornedElement;
            }
        }

        protected override System.Windows.Media.Visual GetVisualChild(int index)
        {
            return contentPresenter;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // Sized to the control's rendered size, not the constraint, so the watermark covers
            // the whole control.
            contentPresenter.Measure(Control.RenderSize);
            return Control.RenderSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            contentPresenter.Arrange(new Rect(finalSize));
            return finalSize;
        }
    }
}
