/*
 * Acts as a DotNetBar SuperTooltip info provider that is shown or hidden on demand rather than by
 * hovering. Show and Hide raise DisplayTooltip and HideTooltip, and do nothing when no handler is
 * attached.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using DevComponents.DotNetBar;

namespace CurveHandler.Windows
{
    public class ToolTipHandler : Component, ISuperTooltipInfoProvider
    {
        public Rectangle ComponentRectangle
        {
            // No component area is supplied, so an empty rectangle is returned.
            get { return Rectangle.Empty; }
        }

        public event EventHandler DisplayTooltip;

        public event EventHandler HideTooltip;

        public void Show()
        {
            if (DisplayTooltip != null)
            {
                DisplayTooltip(this, new EventArgs());
            }
        }

        public void Hide()
        {
            if (HideTooltip != null)
            {
                HideTooltip(this, new EventArgs());
            }
        }
    }
}
