namespace App
{
    /// <summary>
    /// Contract for items with a name; only a getter is required.
    /// </summary>
    public interface INamed
    {
        string Name { get; }
    }
}
