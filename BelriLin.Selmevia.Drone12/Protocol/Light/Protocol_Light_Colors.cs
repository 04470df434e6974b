namespace BelriLin.Selmevia.Drone12.Protocol.Light
{
    /// <summary>
    /// Declares no members. Values travel as raw bytes cast to and from this type.
    /// </summary>
    public enum Colors
    {
    }
}
