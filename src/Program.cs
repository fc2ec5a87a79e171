using System;
using System.Windows.Forms;
namespace XGDExtract
{
    static class Program
    {
        /// <summary>
        /// Punto de entrada: XGDExtract.exe --iso-file=imagen.iso --out-dir=carpeta [--force]
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new FormMain(args));
        }
    }
}
