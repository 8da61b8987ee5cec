namespace SyreFen.Utils
{
    /// <summary>
    /// A resource that holds one value (e.g. HeaderLogoSize).
    /// </summary>
    public class BindableValueHolder
    {
        public object Value { get; set; }
    }
}
