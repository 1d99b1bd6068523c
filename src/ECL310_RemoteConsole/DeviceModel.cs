namespace ECL310_RemoteConsole
{
    /// <summary>
    /// Модели устройств, с которыми работает пульт (идентификаторы моделей оборудования).
    /// </summary>
    public enum DeviceModel
    {
        ECL_Comfort_210 = 210,
        ECL_Comfort_296_310 = 310
    }
}
