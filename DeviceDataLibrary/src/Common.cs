/*
 * Abstract base class whose subclasses must provide a readable, writable Filename.
 */
namespace DeviceDataLibrary
{
    public abstract class Common
    {
        #region Properties

        public abstract string Filename { get; set; }

        #endregion
    }
}
