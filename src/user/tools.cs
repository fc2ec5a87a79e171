namespace user
{
    public static class tools
    {
        static readonly string[] arrUnits = { "B", "KiB", "MiB", "GiB", "TiB", "PiB", "EiB" };

        /// <summary>
        /// Tamaño en unidades de 1024, p.ej. "512 B", "1.50 KiB", "2.00 MiB"
        /// </summary>
        /// <param name="bytes">Tamaño en bytes</param>
        /// <param name="decimals">Decimales a mostrar</param>
        public static string FormatSizeBinary(long bytes, int decimals)
        {
            if (bytes < 1024) return bytes + " B";
            double dblSize = bytes;
            int intUnit = 0;
            while (dblSize >= 1024)
            {
                dblSize /= 1024;
                intUnit++;
            }
            return dblSize.ToString("F" + decimals) + " " + arrUnits[intUnit];
        }
    }
}
