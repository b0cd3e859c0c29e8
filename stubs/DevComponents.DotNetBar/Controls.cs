// Stand-in for the DevComponents DotNetBar control suite (commercial, served by no registry):
// only the types and members that Curve Handler's forms use, each derived from the nearest
// Windows Forms type. Style properties are plain properties with no drawing of their own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Enums, style holders and controls that each extend the nearest Windows Forms type, so that
    /// forms written against these names build and run on plain WinForms. ColorEx, ItemStyle and
    /// ElementStyle only keep what is set, and nothing here reads them to paint. Each read-only
    /// style property always returns the one instance created with its owner, so callers set that
    /// instance's members. LabelX.WordWrap is the inverse of AutoSize, and RibbonTabItem.Select
    /// only sets Checked. SuperTooltip shows the trimmed header and the body, joined by a line
    /// break, on one ToolTip that it owns, and drops the images and the colour.
    /// </summary>
    public enum eDotNetBarStyle { Office2003, Office2007, VS2010, Office2010, Metro, StyleManagerControlled }
    public enum eColorSchemePart { None, PanelBackground, PanelBackground2, PanelBorder, PanelText, ItemText }
    public enum eBorderType { None, SingleLine, Etched, Raised, Sunken }
    public enum eStyleBorderType { None, Solid, Etched, Double }
    public enum eStyleTextAlignment { Near, Center, Far }
    public enum eStyleBackgroundImage { Stretch, Center, Tile, TopLeft, TopRight, BottomLeft, BottomRight }
    public enum eCornerType { Inherit, Square, Rounded, Diagonal }
    public enum eButtonColor { Flat, Orange, OrangeWithBackground, BlueWithBackground }
    public enum eButtonStyle { Default, TextOnlyAlways, ImageAndText }
    public enum eTooltipColor { Default, System }
    public enum eVerticalItemsAlignment { Top, Middle, Bottom }
    public enum eStyle { Office2007Blue, Office2010Silver, Metro }

    /// <summary>A colour that may instead name a part of the colour scheme.</summary>
    public class ColorEx
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    /// <summary>Appearance settings of a panel, kept as plain values.</summary>
    public class ItemStyle
    {
        public StringAlignment Alignment { get; set; }
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BackColor2 { get; } = new ColorEx();
        public eBorderType Border { get; set; }
        public ColorEx BorderColor { get; } = new ColorEx();
        public ColorEx ForeColor { get; } = new ColorEx();
        public int GradientAngle { get; set; }
    }

    /// <summary>Appearance settings of the other elements, kept as plain values.</summary>
    public class ElementStyle
    {
        public Color BackColor { get; set; }
        public int BackColorGradientAngle { get; set; }
        public Image BackgroundImage { get; set; }
        public eStyleBackgroundImage BackgroundImagePosition { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public int BorderBottomWidth { get; set; }
        public Color BorderColor { get; set; }
        public int BorderLeftWidth { get; set; }
        public int BorderRightWidth { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public Color BorderTopColor { get; set; }
        public int BorderTopWidth { get; set; }
        public eCornerType CornerType { get; set; }
        public eStyleTextAlignment TextAlignment { get; set; }
        public eColorSchemePart TextColorSchemePart { get; set; }
    }

    public class PanelEx : Panel
    {
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public DialogResult DialogResult { get; set; }
        public Color DisabledBackColor { get; set; }
        public ItemStyle Style { get; } = new ItemStyle();
    }

    public class ButtonX : Button
    {
        public eButtonColor ColorTable { get; set; }
        public eDotNetBarStyle Style { get; set; }
    }

    public class LabelX : Label
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        /// <summary>Wrapped text keeps the label's set size.</summary>
        public bool WordWrap
        {
            get { return !AutoSize; }
            set { AutoSize = !value; }
        }
    }

    /// <summary>Base of the toolbar items; none of them is placed on a form here.</summary>
    public class BaseItem : Component
    {
        public string Name { get; set; }
        public string Text { get; set; }
    }

    public class LabelItem : BaseItem { }

    public class ButtonItem : BaseItem
    {
        public eButtonStyle ButtonStyle { get; set; }
        public Image Image { get; set; }
    }

    public class ComboBoxItem : BaseItem
    {
        public int ComboWidth { get; set; }
        public int DropDownHeight { get; set; }
    }

    public class RibbonTabItem : BaseItem
    {
        public bool Checked { get; set; }

        public void Select()
        {
            Checked = true;
        }
    }

    public class ItemContainer : BaseItem
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ElementStyle TitleStyle { get; } = new ElementStyle();
        public List<BaseItem> SubItems { get; } = new List<BaseItem>();
        public eVerticalItemsAlignment VerticalItemAlignment { get; set; }
    }

    public class StyleManager : Component
    {
        public StyleManager() { }
        public StyleManager(IContainer container) { container.Add(this); }
        public Color ManagerColorTint { get; set; }
        public eStyle ManagerStyle { get; set; }
        public Metro.ColorTables.MetroColorGeneratorParameters MetroColorParameters { get; set; }
    }

    public class SuperTooltipInfo
    {
        public SuperTooltipInfo(string headerText, string footerText, string bodyText, Image bodyImage, Image footerImage, eTooltipColor color)
        {
            HeaderText = headerText;
            FooterText = footerText;
            BodyText = bodyText;
        }

        public string HeaderText { get; set; }
        public string FooterText { get; set; }
        public string BodyText { get; set; }
    }

    /// <summary>Shows each control's tooltip, header and body, through a plain ToolTip.</summary>
    public class SuperTooltip : Component
    {
        private readonly ToolTip toolTip = new ToolTip();

        public string LicenseKey { get; set; }

        public void SetSuperTooltip(Control control, SuperTooltipInfo info)
        {
            toolTip.SetToolTip(control, info == null ? null : (info.HeaderText.Trim() + Environment.NewLine + info.BodyText).Trim());
        }
    }

    public interface ISuperTooltipInfoProvider
    {
        Rectangle ComponentRectangle { get; }
        event EventHandler DisplayTooltip;
        event EventHandler HideTooltip;
    }
}

namespace DevComponents.DotNetBar.Metro.ColorTables
{
    public class MetroColorGeneratorParameters
    {
        public MetroColorGeneratorParameters(Color canvasColor, Color baseColor)
        {
            CanvasColor = canvasColor;
            BaseColor = baseColor;
        }

        public Color CanvasColor { get; }
        public Color BaseColor { get; }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class ComboBoxEx : ComboBox
    {
        public eDotNetBarStyle Style { get; set; }

        /// <summary>An owner-drawn list draws each item's text itself.</summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, e.Bounds, e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    public class DataGridViewX : DataGridView { }

    public class DataGridViewButtonXColumn : DataGridViewButtonColumn
    {
        public eButtonColor ColorTable { get; set; }
    }
}
