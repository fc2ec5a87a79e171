using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
namespace XGDLib.XGD
{
    /// <summary>
    /// Lista los archivos y carpetas de un directorio del disco
    /// </summary>
    public class XGDScan
    {
        XGDVolumeDescriptor clsVolDesc;

        /// <summary>
        /// Archivos encontrados en el ultimo Scan
        /// </summary>
        public List<XGDEntry> ListFilesEntry;
        /// <summary>
        /// Carpetas encontradas en el ultimo Scan
        /// </summary>
        public List<XGDEntry> ListFoldersEntry;

        public XGDScan(XGDVolumeDescriptor volDesc)
        {
            clsVolDesc = volDesc;
        }

        /// <summary>
        /// Lista la carpeta raiz
        /// </summary>
        /// <param name="recursive">Lista tambien el contenido de las carpetas</param>
        public void Scan(bool recursive)
        {
            Scan(clsVolDesc.uintRootSector, clsVolDesc.uintRootSize, "", recursive);
        }

        /// <summary>
        /// Lista una carpeta
        /// </summary>
        /// <param name="folder">Carpeta a listar</param>
        /// <param name="recursive">Lista tambien el contenido de las carpetas</param>
        public void Scan(XGDEntry folder, bool recursive)
        {
            Scan(folder.Sector, folder.Size, folder.Path + folder.Name + "\\", recursive);
        }

        void Scan(uint sector, uint size, string path, bool recursive)
        {
            ListFilesEntry = new List<XGDEntry>();
            ListFoldersEntry = new List<XGDEntry>();
            using (FileStream fs = new FileStream(clsVolDesc.strPath, FileMode.Open, FileAccess.Read))
            {
                ReadTable(fs, sector, size, path, recursive);
            }
        }

        void ReadTable(FileStream fs, uint sector, uint size, string path, bool recursive)
        {
            if (size == 0) return;
            byte[] arrTable = new byte[size];
            fs.Position = clsVolDesc.lngPartition + (long)sector * XGDVolumeDescriptor.SECTOR_SIZE;
            fs.Read(arrTable, 0, arrTable.Length);
            ReadNode(fs, arrTable, 0, path, recursive);
        }

        /// <summary>
        /// Recorre en orden el arbol binario de la tabla desde la entrada en offset
        /// </summary>
        void ReadNode(FileStream fs, byte[] table, int offset, string path, bool recursive)
        {
            ushort left = BitConverter.ToUInt16(table, offset);
            ushort right = BitConverter.ToUInt16(table, offset + 2);
            XGDEntry entry = new XGDEntry()
            {
                Sector = BitConverter.ToUInt32(table, offset + 4),
                Size = BitConverter.ToUInt32(table, offset + 8),
                isDirectory = (table[offset + 12] & 0x10) != 0,
                Name = Encoding.ASCII.GetString(table, offset + 14, table[offset + 13]),
                Path = path
            };

            if (left != 0) ReadNode(fs, table, left * 4, path, recursive);
            if (entry.isDirectory)
            {
                ListFoldersEntry.Add(entry);
                if (recursive) ReadTable(fs, entry.Sector, entry.Size, path + entry.Name + "\\", true);
            }
            else
            {
                ListFilesEntry.Add(entry);
            }
            if (right != 0) ReadNode(fs, table, right * 4, path, recursive);
        }
    }
}
