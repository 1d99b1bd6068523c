using Lers;

namespace ECL310_RemoteConsole
{
    /// <summary>
    /// Делегат обработчика события создания записи в журнале плагина.
    /// </summary>
    /// <param name="importance">Уровень важности.</param>
    /// <param name="message">Сообщение.</param>
    public delegate void WriteLogEventHandler(Importance importance, string message);
}
