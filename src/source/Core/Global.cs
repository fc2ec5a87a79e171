/*
 * Holds application-wide settings and language strings read from INI files beside the executable.
 * ReadConfigs must run first: it fills the Global and XGDExtract setting sections, chooses the
 * language file and the thread culture, and loads the translated strings. InitGUI later reuses the
 * chosen language file path to translate a form's controls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
namespace XGDExtract.Core
{
    public static class Global
    {
        public static Dictionary<string, string> glvConfGlobal;
        public static Dictionary<string, string> glvConfLocal;

        public static Dictionary<string, string> glvLang;

        /// <summary>
        /// Per-user application data folder, ending in a backslash so that file names can be
        /// appended directly.
        /// </summary>
        public static string strAppData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\XGD\\";

        /// <summary>
        /// Full path of the chosen language INI; ReadConfigs sets it and InitGUI reads it.
        /// </summary>
        static string strLangFile;

        /// <summary>
        /// Lee configuraciones del sistema: settings.ini y lang/??-??.ini
        /// </summary>
        public static void ReadConfigs()
        {
            // Saved so that an unknown culture name can be undone.
            CultureInfo oldC = Thread.CurrentThread.CurrentCulture;
            
            user.ini iniAux = new user.ini(Application.StartupPath + "\\config\\settings.ini");
            glvConfGlobal = iniAux.ReadSection("Global");
            glvConfLocal = iniAux.ReadSection("XGDExtract");
            strLangFile = glvConfLocal["Lang"];
            // With "auto", the file name follows the current culture name, such as en-US; any
            // other value is also applied to the thread as its culture.
            if (strLangFile == "auto") strLangFile = Thread.CurrentThread.CurrentCulture.Name;
            else
            {
                try
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(strLangFile);
                }
                catch
                {
                    // An invalid name keeps the old culture, but strLangFile still holds that
                    // name, so the file check below decides the fallback.
                    Thread.CurrentThread.CurrentCulture = oldC;
                }
            }
            // A missing language file falls back to en-US.ini; for example, a Lang of fr-FR with
            // no langs\fr-FR.ini loads the English strings.
            if (System.IO.File.Exists(Application.StartupPath + "\\langs\\" + strLangFile + ".ini"))
                strLangFile = Application.StartupPath + "\\langs\\" + strLangFile + ".ini";
            else
                strLangFile = Application.StartupPath + "\\langs\\en-US.ini";

            iniAux = new user.ini(strLangFile);
            glvLang = iniAux.ReadSection("XGDExtract");
        }

        /// <summary>
        /// Inicia los controles con los idiomas especificados
        /// </summary>
        /// <param name="form"></param>
        public static void InitGUI(Form form)
        {
            user.ini iniAux = new user.ini(strLangFile);
            user.Langs.InitForm(iniAux.ReadSection("XGDExtract"), form);
        }
    }
}
