namespace Ralbevel.Mvvm
{
    /// <summary>
    /// Base of the Messenger.
    /// </summary>
    public abstract class MessengerBase
    {
    }

    /// <summary>
    /// A locator that ObjectLocator hands out.
    /// </summary>
    public interface ILocator
    {
    }
}
