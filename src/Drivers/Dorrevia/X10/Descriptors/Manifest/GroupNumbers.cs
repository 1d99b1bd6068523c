namespace Drivers.Dorrevia.X10.Descriptors.Manifest
{
    /// <summary>
    /// Группы данных.
    /// </summary>
    public enum GroupNumbers
    {
        /// <summary>
        /// Сырые данные.
        /// </summary>
        RawSensors = 145,

        /// <summary>
        /// Состояния выхода.
        /// </summary>
        OutputStatus = 149
    }
}
