/*
 * Bundles a text box, a check box and a browse button into one object; the implicit conversions
 * let it be passed wherever a TextBox or CheckBox is expected, while the button is only held.
 */
using System.Windows.Forms.VisualStyles;
using System.Windows.Forms;

namespace allatro
{
    class ConfigControlLink
    {
        private TextBox _textBox = null;
        private CheckBox _checkBox = null;
        private Button _browseButton = null;

        public ConfigControlLink(TextBox textBox, CheckBox checkBox, Button browseButton)
        {
            _textBox = textBox;
            _checkBox = checkBox;
            _browseButton = browseButton;
        }
        public static implicit operator TextBox(ConfigControlLink x)
        {
            return x._textBox;
        }
        public static implicit operator CheckBox(ConfigControlLink x)
        {
            return x._checkBox;
        }
    }
}
