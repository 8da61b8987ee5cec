namespace Ralbevel.Mvvm
{
    /// <summary>
    /// Identifies a entry of a Messenger
    /// </summary>
    public class ActionIdentifier
    {
        /// <summary>
        /// Pairs a subscriber action with an optional code that filters sends.
        /// </summary>
        public WeakReferenceAction Action { get; set; }
        public string IdentificationCode { get; set; }
    }
}
