namespace XGDLib.XGD
{
    /// <summary>
    /// Tipo de origen: una imagen de disco
    /// </summary>
    public enum XGDInputType
    {
        ISO
    }

    /// <summary>
    /// Tipo de salida: archivos escritos en una carpeta
    /// </summary>
    public enum XGDOutputType
    {
        Folder
    }

    /// <summary>
    /// Entrada de una tabla de directorio: un archivo o una carpeta
    /// </summary>
    public struct XGDEntry
    {
        /// <summary>
        /// Nombre del archivo o carpeta
        /// </summary>
        public string Name;
        /// <summary>
        /// Carpeta que lo contiene, relativa a la raiz: "" en la raiz, si no p.ej. "media\sounds\"
        /// </summary>
        public string Path;
        /// <summary>
        /// Primer sector, contado desde el inicio de la particion del juego
        /// </summary>
        public uint Sector;
        /// <summary>
        /// Tamaño en bytes
        /// </summary>
        public uint Size;
        /// <summary>
        /// Es una carpeta
        /// </summary>
        public bool isDirectory;
    }
}
