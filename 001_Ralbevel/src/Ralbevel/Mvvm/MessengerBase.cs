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

    /// <summary>
    /// Loads data as text on request.
    /// </summary>
    public delegate string LoadDataDelegate();
}
