/*
 * Opens a file as a BasePrinter target. Writer and Reader share one stream and therefore one
 * position. Without createIfNotExists, a missing file throws. With it, existing content is not
 * truncated, so writing overwrites from the start.
 */
using System.IO;

namespace ElneTro.UI.Component.ThermalPrinter.Utility.Printers
{
    public class FilePrinter : BasePrinter
    {
        private readonly FileStream _file;

        public FilePrinter(string filePath, bool createIfNotExists = false)
        {
            if (createIfNotExists)
                _file = File.Open(filePath, FileMode.OpenOrCreate);
            else
                _file = File.Open(filePath, FileMode.Open);

            Writer = new BinaryWriter(_file);
            Reader = new BinaryReader(_file);
        }

        /// <summary>
        /// The finalizer passes false so only this class's own cleanup runs.
        /// </summary>
        ~FilePrinter() => Dispose(false);

        protected override void OverridableDispose()
        {
            _file?.Close();
            _file?.Dispose();
        }
    }
}
