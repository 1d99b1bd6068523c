// Stand-in for the DevExpress editors (DevExpress.XtraEditors), written on plain System.Windows.Forms
// with only the members that the console calls.
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl
    {
    }

    public static class XtraMessageBox
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) =>
            MessageBox.Show(owner, text, caption, buttons, icon);

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) =>
            MessageBox.Show(text, caption, buttons, icon);
    }

    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
        }

        public string ToolTip { get => ToolTips.Get(this); set => ToolTips.Set(this, value); }

        /// <summary>Accepted for the designer; the stand-in draws with the plain WinForms look.</summary>
        public object StyleController { get; set; }
    }

    public class SimpleButton : Button
    {
        public object StyleController { get; set; }
    }

    public class XtraScrollableControl : Panel
    {
        public XtraScrollableControl()
        {
            AutoScroll = true;
        }
    }

    /// <summary>
    /// Numeric editor. Properties.MinValue and MaxValue bound what the user enters or spins to; a value
    /// set from code is shown as it is.
    /// </summary>
    public class SpinEdit : NumericUpDown
    {
        public SpinEdit()
        {
            Minimum = decimal.MinValue;
            Maximum = decimal.MaxValue;
            Properties = new SpinEditProperties(this);
        }

        public SpinEditProperties Properties { get; }

        public object EditValue { get => Value; set => Value = Convert.ToDecimal(value); }

        public event EventHandler EditValueChanged;

        public string ToolTip { get => ToolTips.Get(this); set => ToolTips.Set(this, value); }

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            EditValueChanged?.Invoke(this, e);
        }

        public override void UpButton() => Spin(Increment);

        public override void DownButton() => Spin(-Increment);

        private void Spin(decimal step)
        {
            ValidateEditText();
            if (!ReadOnly)
                Value = Properties.Constrain(Value + step);
        }

        protected override void ValidateEditText()
        {
            var typed = UserEdit;
            UserEdit = false;
            // Properties is null while the base constructor sets the first text.
            if (typed && !ReadOnly && Properties != null && decimal.TryParse(Text, out var value))
                Value = Properties.Constrain(value);
            UpdateEditText();
        }
    }

    public class SpinEditProperties
    {
        private readonly SpinEdit _editor;

        internal SpinEditProperties(SpinEdit editor)
        {
            _editor = editor;
            MaskSettings = new MaskSettings(editor);
            Buttons = new SpinButtons(editor);
        }

        public MaskSettings MaskSettings { get; }
        public SpinButtons Buttons { get; }
        public bool UseMaskAsDisplayFormat { get; set; }
        public decimal MinValue { get; set; }
        public decimal MaxValue { get; set; }
        public decimal Increment { get => _editor.Increment; set => _editor.Increment = value; }

        internal decimal Constrain(decimal value) => Math.Max(MinValue, Math.Min(MaxValue, value));
    }

    public class SpinButtons
    {
        private readonly SpinEdit _editor;

        internal SpinButtons(SpinEdit editor) => _editor = editor;

        /// <summary>Hides the spin buttons, leaving the text part.</summary>
        public void Clear()
        {
            foreach (Control part in _editor.Controls)
                part.Visible = part is TextBoxBase;
        }
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public class MaskSettings
    {
        private readonly NumericUpDown _editor;

        internal MaskSettings(NumericUpDown editor) => _editor = editor;

        /// <summary>Knows the numeric masks: "d" for whole numbers, "fN" for N decimal places.</summary>
        public void Set(string name, object value)
        {
            if (name == "mask")
                _editor.DecimalPlaces = value is string mask && mask.StartsWith("f") ? int.Parse(mask.Substring(1)) : 0;
        }
    }
}

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True }

    internal static class ToolTips
    {
        private static readonly ToolTip Tip = new ToolTip();

        public static string Get(Control control) => Tip.GetToolTip(control);

        /// <summary>Also on the control's parts, so the text shows wherever the mouse rests on it.</summary>
        public static void Set(Control control, string text)
        {
            Tip.SetToolTip(control, text);
            foreach (Control part in control.Controls)
                Tip.SetToolTip(part, text);
        }
    }
}
