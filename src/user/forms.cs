using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
namespace user
{
    public static class forms
    {
        /// <summary>
        /// Restaura la posicion guardada del formulario; si no hay ninguna, lo deja donde esta
        /// </summary>
        /// <param name="file">Archivo de posiciones</param>
        /// <param name="form">Formulario</param>
        /// <param name="onlyLocation">Restaura solo la ubicacion, no el tamaño</param>
        public static void LoadPosition(string file, Form form, bool onlyLocation)
        {
            if (!File.Exists(file)) return;
            Dictionary<string, string> dicPosition = new ini(file).ReadSection(form.Name);
            if (!dicPosition.ContainsKey("Left")) return;
            form.Location = new Point(int.Parse(dicPosition["Left"]), int.Parse(dicPosition["Top"]));
            if (!onlyLocation) form.Size = new Size(int.Parse(dicPosition["Width"]), int.Parse(dicPosition["Height"]));
        }

        /// <summary>
        /// Guarda la posicion y el tamaño del formulario, creando la carpeta si hace falta
        /// </summary>
        /// <param name="file">Archivo de posiciones</param>
        /// <param name="form">Formulario</param>
        public static void SavePosition(string file, Form form)
        {
            Directory.CreateDirectory(file.Substring(0, file.LastIndexOfAny(new char[] { '\\', '/' })));
            File.WriteAllLines(file, new string[] {
                "[" + form.Name + "]",
                "Left=" + form.Left, "Top=" + form.Top,
                "Width=" + form.Width, "Height=" + form.Height });
        }
    }
}
