using System.Collections.Generic;
using System.Windows.Forms;
namespace user
{
    public static class Langs
    {
        /// <summary>
        /// Pone el texto de cada control del formulario cuyo nombre esta en texts
        /// </summary>
        /// <param name="texts">Textos por nombre de control</param>
        /// <param name="form">Formulario</param>
        public static void InitForm(Dictionary<string, string> texts, Form form)
        {
            InitControls(texts, form.Controls);
        }

        static void InitControls(Dictionary<string, string> texts, Control.ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                string strText;
                if (texts.TryGetValue(control.Name, out strText)) control.Text = strText;
                InitControls(texts, control.Controls);
            }
        }
    }
}
