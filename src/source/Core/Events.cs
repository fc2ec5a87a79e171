using System;
namespace XGDExtract.Core
{
    /// <summary>
    /// Informa del nombre del archivo que se esta extrayendo
    /// </summary>
    public delegate void ExtractEventHandlerName(object sender, string Name);
    /// <summary>
    /// Informa del avance de la extraccion
    /// </summary>
    public delegate void ExtractEventHandler(object sender, ExtractEventArgs e);
    /// <summary>
    /// Informa de los archivos y el tamaño contados hasta ahora
    /// </summary>
    public delegate void PrepareCopyEventHandlerProgress(object sender, PrepareEventArgs e);
    /// <summary>
    /// Entrega la lista de archivos a extraer
    /// </summary>
    public delegate void PrepareCopyEventHandlerFinish(object sender, XGDLib.XGD.XGDEntry[] ListFiles);

    /// <summary>
    /// Datos de avance de la extraccion
    /// </summary>
    public class ExtractEventArgs : EventArgs
    {
        public long currentSizeExtracted;
        public uint totalFilesExtracted;
        public long totalSizeExtracted;
        public int currentPercent;
    }

    /// <summary>
    /// Datos de avance del recuento de archivos
    /// </summary>
    public class PrepareEventArgs : EventArgs
    {
        public uint totalFilesCounted;
        public long totalSizeCounted;
    }
}
