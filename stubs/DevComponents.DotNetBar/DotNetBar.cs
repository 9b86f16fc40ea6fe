// Stand-in for the DotNetBar control library: only the members the forms touch, built on plain
// Windows Forms controls so that buttons show their text and click and a status bar shows its
// label and progress.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eColorSchemePart { PanelBorder, BarDockedBorder }

    public enum eBorderSide { None }

    public enum eCornerType { Square }

    public class ElementStyle
    {
        public eCornerType CornerType;
        public int MarginLeft, MarginRight, PaddingLeft, PaddingRight;
    }

    public class ButtonX : Button
    {
        public ElementStyle BackgroundStyle = new ElementStyle();
    }

    public class ColorPart
    {
        public Color Color;
        public eColorSchemePart ColorSchemePart;
    }

    public class PanelStyle
    {
        public StringAlignment Alignment;
        public ColorPart BackColor1 = new ColorPart();
        public ColorPart BorderColor = new ColorPart();
        public ColorPart ForeColor = new ColorPart();
        public eBorderSide BorderSide;
        public int BorderWidth;
        public Font Font;
        public int GradientAngle;
    }

    /// <summary>
    /// A panel whose Style colours and font take effect when it is laid out.
    /// </summary>
    public class PanelEx : Panel
    {
        public PanelStyle Style = new PanelStyle();

        protected override void OnLayout(LayoutEventArgs levent)
        {
            BackColor = Style.BackColor1.Color.IsEmpty ? BackColor : Style.BackColor1.Color;
            ForeColor = Style.ForeColor.Color.IsEmpty ? ForeColor : Style.ForeColor.Color;
            if (Style.Font != null)
            {
                Font = Style.Font;
            }
            base.OnLayout(levent);
        }
    }

    public class BaseItem : ToolStripStatusLabel
    {
    }

    public class LabelItem : BaseItem
    {
    }

    public class ProgressBarItem : ToolStripProgressBar
    {
        public ElementStyle BackStyle = new ElementStyle();
    }

    public class Bar : StatusStrip, System.ComponentModel.ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
