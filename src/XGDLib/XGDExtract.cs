using System;
using System.IO;
namespace XGDLib.XGD
{
    /// <summary>
    /// Copia archivos del disco a una carpeta, un bloque por llamada
    /// </summary>
    public class XGDExtract
    {
        /// <summary>
        /// Blocks are 1 MiB (1,048,576 bytes), so the 1,500,000-byte test file takes two Extract
        /// calls: 1,048,576 bytes, then 451,424.
        /// </summary>
        const int BUFFER_SIZE = 0x100000;

        XGDVolumeDescriptor clsVolDesc;
        FileStream fsReader;
        FileStream fsWriter;
        byte[] arrBuffer = new byte[BUFFER_SIZE];
        long lngRemaining;

        /// <summary>
        /// Bytes escritos en la ultima llamada a Extract
        /// </summary>
        public int bufferCurrent;

        /// <param name="volDesc">Volumen descriptor de disco</param>
        /// <param name="type">Tipo de salida</param>
        public XGDExtract(XGDVolumeDescriptor volDesc, XGDOutputType type)
        {
            clsVolDesc = volDesc;
        }

        /// <summary>
        /// Abre la imagen (una vez) y crea la carpeta y el archivo de salida;
        /// rechaza (UnauthorizedAccessException) la ruta que sale de dirOut
        /// </summary>
        /// <param name="file">Archivo a extraer</param>
        /// <param name="dirOut">Carpeta de salida, terminada en "\"</param>
        public void Prepare(XGDEntry file, string dirOut)
        {
            // The image stays open across files and is only closed by CloseReader.
            if (fsReader == null) fsReader = new FileStream(clsVolDesc.strPath, FileMode.Open, FileAccess.Read);
            string strRoot = Path.GetFullPath(dirOut);
            // Both the folder and the full file path must resolve under dirOut's full path, so a
            // Path or Name holding ".." cannot write outside it.
            if (!Path.GetFullPath(dirOut + file.Path).StartsWith(strRoot) || !Path.GetFullPath(dirOut + file.Path + file.Name).StartsWith(strRoot))
                throw new UnauthorizedAccessException(file.Path + file.Name);
            Directory.CreateDirectory(dirOut + file.Path);
            fsWriter = new FileStream(dirOut + file.Path + file.Name, FileMode.Create, FileAccess.Write);
            // Sectors count from the partition start. The long cast keeps Sector * 2048 from
            // overflowing 32 bits.
            fsReader.Position = clsVolDesc.lngPartition + (long)file.Sector * XGDVolumeDescriptor.SECTOR_SIZE;
            lngRemaining = file.Size;
            bufferCurrent = 0;
        }

        /// <summary>
        /// Copia el siguiente bloque del archivo
        /// </summary>
        /// <returns>true si escribio un bloque, false si no quedaba nada</returns>
        /// <exception cref="EndOfStreamException">La imagen acaba antes que el archivo</exception>
        public bool Extract()
        {
            // Never asks for more than what is left of the file, so the padding at the end of its
            // last sector is not copied.
            bufferCurrent = fsReader.Read(arrBuffer, 0, (int)Math.Min(BUFFER_SIZE, lngRemaining));
            // A read of zero bytes while bytes remain means the image ends inside this file.
            if (bufferCurrent == 0 && lngRemaining > 0) throw new EndOfStreamException();
            // An empty file returns false on its first call and leaves the empty file that Prepare
            // created.
            if (bufferCurrent == 0) return false;
            fsWriter.Write(arrBuffer, 0, bufferCurrent);
            lngRemaining -= bufferCurrent;
            return true;
        }

        /// <summary>
        /// Cierra el archivo de salida
        /// </summary>
        public void Close()
        {
            fsWriter.Close();
        }

        /// <summary>
        /// Cierra la imagen
        /// </summary>
        public void CloseReader()
        {
            if (fsReader != null) fsReader.Close();
            fsReader = null;
        }
    }
}
