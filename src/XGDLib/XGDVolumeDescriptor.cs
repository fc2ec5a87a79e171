using System;
using System.IO;
using System.Text;
namespace XGDLib.XGD
{
    /// <summary>
    /// Volumen descriptor de un disco XGD (XDVDFS)
    /// </summary>
    public class XGDVolumeDescriptor
    {
        public const int SECTOR_SIZE = 2048;
        const string MEDIA = "MICROSOFT*XBOX*MEDIA";

        /// <summary>
        /// Inicio de la particion del juego: XISO, XGD1, XGD2 y XGD3
        /// </summary>
        static readonly long[] arrPartitions = { 0, 0x18300000, 0xFD90000, 0x2080000 };

        internal string strPath;
        internal long lngPartition;
        internal uint uintRootSector;
        internal uint uintRootSize;

        /// <summary>
        /// Se encontro el volumen descriptor de Xbox
        /// </summary>
        public bool isXbox { get; private set; }

        /// <summary>
        /// Abre la imagen, busca el volumen descriptor y la cierra
        /// </summary>
        /// <param name="path">Ruta de la imagen</param>
        /// <param name="type">Tipo de origen</param>
        public XGDVolumeDescriptor(string path, XGDInputType type)
        {
            strPath = path;
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                byte[] arrSector = new byte[SECTOR_SIZE];
                // The first offset whose descriptor matches wins. If none matches, isXbox stays
                // false and the root fields stay 0.
                foreach (long partition in arrPartitions)
                {
                    // The descriptor is sector 32 of the partition, so the image must reach the
                    // end of sector 33. Shorter images skip this offset instead of reading past
                    // the end.
                    if (fs.Length < partition + 33L * SECTOR_SIZE) continue;
                    fs.Position = partition + 32L * SECTOR_SIZE;
                    fs.Read(arrSector, 0, SECTOR_SIZE);
                    // The magic must appear both at the start and at 0x7EC. 0x7EC plus the 20
                    // bytes of the magic ends exactly at byte 2048.
                    if (Encoding.ASCII.GetString(arrSector, 0, MEDIA.Length) == MEDIA && Encoding.ASCII.GetString(arrSector, 0x7EC, MEDIA.Length) == MEDIA)
                    {
                        lngPartition = partition;
                        // The root sector is relative to the partition. BitConverter reads in host
                        // byte order.
                        uintRootSector = BitConverter.ToUInt32(arrSector, 0x14);
                        uintRootSize = BitConverter.ToUInt32(arrSector, 0x18);
                        isXbox = true;
                        break;
                    }
                }
            }
        }
    }
}
