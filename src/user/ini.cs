/*
 * Reads the key=value pairs of one section from an INI file. The constructor only keeps the path,
 * and each ReadSection call reads the whole file again, so a missing file fails there.
 */
using System.Collections.Generic;
using System.IO;
namespace user
{
    /// <summary>
    /// Lee archivos INI
    /// </summary>
    public class ini
    {
        string strFile;

        public ini(string file)
        {
            strFile = file;
        }

        /// <summary>
        /// Lee las lineas clave=valor de una seccion
        /// </summary>
        /// <param name="section">Nombre de la seccion, sin corchetes</param>
        public Dictionary<string, string> ReadSection(string section)
        {
            Dictionary<string, string> dicValues = new Dictionary<string, string>();
            bool blnInSection = false;
            foreach (string strRaw in File.ReadAllLines(strFile))
            {
                string strLine = strRaw.Trim();
                int intEqual = strLine.IndexOf('=');
                // A bracketed line sets the in-section flag, so pairs are gathered only from the
                // exact, case-sensitive header up to the next header; e.g. "[Main]" with section
                // "Main" turns it on. Lines with no '=' or a leading '=' or ';' are skipped, and a
                // repeated key keeps its last value.
                if (strLine.StartsWith("["))
                    blnInSection = strLine == "[" + section + "]";
                else if (blnInSection && intEqual > 0 && !strLine.StartsWith(";"))
                    dicValues[strLine.Substring(0, intEqual).Trim()] = strLine.Substring(intEqual + 1).Trim();
            }
            return dicValues;
        }
    }
}
