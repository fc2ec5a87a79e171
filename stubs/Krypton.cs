// Stand-in for ComponentFactory.Krypton.Toolkit, which no registry here serves: only the members
// that FormMain calls, on plain Windows Forms controls, with no drawing of its own.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace ComponentFactory.Krypton.Toolkit
{
    public enum PaletteMode { ProfessionalOffice2003 }
    public enum PaletteBackStyle { ButtonCalendarDay }
    public enum ButtonStyle { LowProfile }
    public enum LabelStyle { TitleControl }

    public class KryptonForm : Form
    {
    }

    public class KryptonManager : Component
    {
        public KryptonManager(IContainer container)
        {
            container.Add(this);
        }
    }

    /// <summary>
    /// Palette values are only stored and never drawn, unlike Krypton, which paints the panel from
    /// them.
    /// </summary>
    public class KryptonPanel : Panel, ISupportInitialize
    {
        public PaletteMode PaletteMode { get; set; }
        public PaletteBackStyle PanelBackStyle { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ButtonValues
    {
        Button btnOwner;
        public ButtonValues(Button owner) { btnOwner = owner; }
        public Image Image { get { return btnOwner.Image; } set { btnOwner.Image = value; } }
        public string Text { get { return btnOwner.Text; } set { btnOwner.Text = value; } }
    }

    public class KryptonButton : Button
    {
        public KryptonButton() { Values = new ButtonValues(this); }
        public ButtonStyle ButtonStyle { get; set; }
        public ButtonValues Values { get; private set; }
    }

    public class LabelValues
    {
        Label lblOwner;
        public LabelValues(Label owner) { lblOwner = owner; }
        public string Text { get { return lblOwner.Text; } set { lblOwner.Text = value; } }
    }

    public class KryptonLabel : Label
    {
        public KryptonLabel()
        {
            AutoSize = true;
            Values = new LabelValues(this);
        }
        public LabelStyle LabelStyle { get; set; }
        public LabelValues Values { get; private set; }
    }

    public static class KryptonMessageBox
    {
        /// <summary>
        /// Opens the plain Windows Forms message box, not Krypton's themed dialog.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }
    }
}
